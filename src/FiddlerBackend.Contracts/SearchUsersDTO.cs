/*
 * Binds user search parameters from the query string, an email filter plus paging and sort
 * settings, and exposes them through IPageable and ISortable.
 */
using Microsoft.AspNetCore.Mvc;

namespace FiddlerBackend.Contracts
{
    public class SearchUsersDTO : IPageable, ISortable
    {
        [FromQuery]
        public string Email { get; set; }


        [FromQuery]
        public bool OrderDesc { get; set; }


        [FromQuery]
        public uint Skip { get; set; }

        [FromQuery]
        public string OrderBy { get; set; } = "CreatedAt";


        [FromQuery]
        public uint Take { get; set; } = 10;
    }
}
