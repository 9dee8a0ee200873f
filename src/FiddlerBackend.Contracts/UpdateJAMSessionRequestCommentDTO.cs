/*
 * Binds a comment edit: one GUID from the route, new text from the body.
 */
using Microsoft.AspNetCore.Mvc;
using System;

namespace FiddlerBackend.Contracts
{
    public class UpdateJAMSessionRequestCommentDTO
    {   
        [FromRoute]
        public Guid Id { get; set; }

        [FromBody]
        public JAMCommentBodyDTO CommentBody { get; set; }
    }
}
