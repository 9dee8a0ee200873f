/*
 * Pairs a route-bound session Guid with screenshot entries read from the request body.
 */
using System;
using System.Collections.Generic;
using Microsoft.AspNetCore.Mvc;

namespace FiddlerBackend.Contracts
{
    public class AddJAMSessionScreenshotsDTO
    {
        [FromRoute]
        public Guid Id { get; set; }

        /// <summary>
        /// Defaults to an empty list rather than null.
        /// </summary>
        [FromBody]
        public IList<CreateJAMSessionScreenshotDTO> Screenshots { get; set; }
            = new List<CreateJAMSessionScreenshotDTO>();
    }
}
