/*
 * Pairs a route-bound session Guid with request entries read from the request body.
 */
using System;
using System.Collections.Generic;
using Microsoft.AspNetCore.Mvc;

namespace FiddlerBackend.Contracts
{
    public class AddJAMSessionRequestsDTO
    {
        [FromRoute]
        public Guid Id { get; set; }

        /// <summary>
        /// A new instance starts with an empty list.
        /// </summary>
        [FromBody]
        public IList<CreateJAMSessionRequestDTO> Requests { get; set; }
            = new List<CreateJAMSessionRequestDTO>();
    }
}
