/*
 * Binds an add-comment request: two GUIDs come from the route and the comment from the request
 * body.
 */
using Microsoft.AspNetCore.Mvc;
using System;
using System.ComponentModel.DataAnnotations;

namespace FiddlerBackend.Contracts
{
    public class CreateJAMSessionRequestCommentDTO
    {
        [FromRoute]
        public Guid Id { get; set; }

        [FromRoute]
        public Guid RequestId { get; set; }

        /// <summary>
        /// Clients send an object holding Text, not a bare string.
        /// </summary>
        [FromBody]
        public JAMCommentBodyDTO CommentBody { get; set; }
    }

    public class JAMCommentBodyDTO
    {
        public string Text { get; set; }
    }
}
