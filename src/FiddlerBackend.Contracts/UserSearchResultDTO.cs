/*
 * Pairs a list of users with a separate total count for a user search response.
 */
using System.Collections.Generic;

namespace FiddlerBackend.Contracts
{
    public class UserSearchResultDTO
    {
        public int TotalCount { get; set; }
        public List<UserDTO> Users { get; set; }
    }
}
