/*
 * Pairs a route-bound session Guid with console log entries read from the request body.
 */
using System;
using System.Collections.Generic;
using Microsoft.AspNetCore.Mvc;

namespace FiddlerBackend.Contracts
{
    public class AddJAMSessionConsoleLogsDTO
    {
        [FromRoute]
        public Guid Id { get; set; }

        /// <summary>
        /// Starts as an empty list, not null.
        /// </summary>
        [FromBody]
        public IList<CreateJAMSessionConsoleLogDTO> ConsoleLogs { get; set; }
            = new List<CreateJAMSessionConsoleLogDTO>();
    }
}
