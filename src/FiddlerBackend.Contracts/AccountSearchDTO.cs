/*
 * Binds an optional license account id from the query string; it stays null when the parameter is
 * absent.
 */
using Microsoft.AspNetCore.Mvc;
using System;

namespace FiddlerBackend.Contracts
{
    public class AccountSearchDTO
    {
        [FromQuery]
        public Guid? LicenseAccountId { get; set; }
    }
}
