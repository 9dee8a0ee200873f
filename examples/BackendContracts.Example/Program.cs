// Example: one controller action a request shape, each returning as JSON what it bound.
// Usage: dotnet run --project examples/BackendContracts.Example -- --urls http://127.0.0.1:5080
using FiddlerBackend.Contracts;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Mvc;
using Microsoft.Extensions.DependencyInjection;

var builder = WebApplication.CreateBuilder(args);
builder.Services.AddControllers();
var app = builder.Build();
app.MapControllers();
app.Run();

// The request shapes bind each property from the source that its own attribute names; the
// parameter's [FromRoute] only keeps [ApiController] from reading the whole shape from the body.
[ApiController]
public class ContractsController : ControllerBase
{
    [HttpGet("jam-sessions")]
    public SearchJAMSessionsDTO SearchJAMSessions([FromRoute] SearchJAMSessionsDTO search) => search;

    [HttpGet("jam-sessions/{id}/requests")]
    public SearchJAMSessionRequestsDTO SearchJAMSessionRequests([FromRoute] SearchJAMSessionRequestsDTO search) => search;

    [HttpGet("users")]
    public SearchUsersDTO SearchUsers([FromRoute] SearchUsersDTO search) => search;

    [HttpGet("accounts")]
    public AccountSearchDTO SearchAccounts([FromRoute] AccountSearchDTO search) => search;

    [HttpPost("jam-sessions/{id}/console-logs")]
    public AddJAMSessionConsoleLogsDTO AddConsoleLogs([FromRoute] AddJAMSessionConsoleLogsDTO add) => add;

    [HttpPost("jam-sessions/{id}/screenshots")]
    public AddJAMSessionScreenshotsDTO AddScreenshots([FromRoute] AddJAMSessionScreenshotsDTO add) => add;

    [HttpPost("jam-sessions/{id}/requests")]
    public AddJAMSessionRequestsDTO AddRequests([FromRoute] AddJAMSessionRequestsDTO add) => add;

    [HttpPost("jam-sessions/{id}/requests/{requestId}/comments")]
    public CreateJAMSessionRequestCommentDTO CreateComment([FromRoute] CreateJAMSessionRequestCommentDTO create) => create;

    [HttpPut("comments/{id}")]
    public UpdateJAMSessionRequestCommentDTO UpdateComment([FromRoute] UpdateJAMSessionRequestCommentDTO update) => update;
}

public partial class Program
{
}
