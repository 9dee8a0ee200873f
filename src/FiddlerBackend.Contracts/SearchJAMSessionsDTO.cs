/*
 * Binds a paged, sorted search over sessions, with Domain and Name filter strings from the query,
 * and defines the result page returned for it.
 */
using Microsoft.AspNetCore.Mvc;
using System.Collections.Generic;

namespace FiddlerBackend.Contracts
{
    public class SearchJAMSessionsDTO : IPageable, ISortable
    {
        [FromQuery]
        public string Domain { get; set; }

        [FromQuery]
        public string Name { get; set; }

        [FromQuery]
        public bool OrderDesc { get; set; }

        [FromQuery]
        public uint Skip { get; set; }

        [FromQuery]
        public string OrderBy { get; set; } = "CreatedAt";

        /// <summary>
        /// With no query values, Skip is 0, Take 20 and OrderBy CreatedAt; for example ?Skip=40
        /// with the default Take asks for the third page.
        /// </summary>
        [FromQuery]
        public uint Take { get; set; } = 20;
    }

    public class SearchJAMSessionsResultDTO
    {
        public IList<JAMSessionDTO> Sessions { get; set; } = new List<JAMSessionDTO>();
        public long TotalCount { get; set; }
    }
}
