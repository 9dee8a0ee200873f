/*
 * Binds a paged, sorted search of one session's requests and defines the result page returned for
 * it.
 */
using Microsoft.AspNetCore.Mvc;
using System;
using System.Collections.Generic;

namespace FiddlerBackend.Contracts
{
    public class SearchJAMSessionRequestsDTO : IPageable, ISortable
    {
        [FromRoute]
        public Guid Id { get; set; }

        [FromQuery]
        public bool OrderDesc { get; set; }

        [FromQuery]
        public uint Skip { get; set; }

        [FromQuery]
        public string OrderBy { get; set; } = "CreatedAt";

        /// <summary>
        /// With no query values, Skip is 0, OrderDesc false and OrderBy CreatedAt, so the first 20
        /// requests are asked for; uint keeps Skip and Take non-negative.
        /// </summary>
        [FromQuery]
        public uint Take { get; set; } = 20;
    }

    public class SearchJAMSessionRequestsResultDTO
    {
        public IList<JAMSessionRequestDTO> Requests { get; set; } = new List<JAMSessionRequestDTO>();
        public long TotalCount { get; set; }
    }
}
