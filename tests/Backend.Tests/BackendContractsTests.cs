/*
 * Hosts the example app in memory through WebApplicationFactory<Program>, which can reach the
 * example's entry point because of its public partial Program class, and sends real HTTP requests
 * to it. The theory takes a method, a URL, an optional JSON body and the exact response text
 * expected, so route, query and body binding are checked together with the shapes' defaults and
 * JSON names. A separate fact checks that a value the shape cannot hold is refused with 400 and
 * never reaches the action.
 */
using System.Net;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Mvc.Testing;
using Xunit;

// Sends each request shape through the example's controller and reads back what it bound.
public class BackendContractsTests : IClassFixture<WebApplicationFactory<Program>>
{
    /// <summary>
    /// These values are embedded in both the URLs and the expected JSON, so they must come back in
    /// exactly the same text form.
    /// </summary>
    private const string Id = "11111111-1111-1111-1111-111111111111";
    private const string RequestId = "22222222-2222-2222-2222-222222222222";

    private readonly HttpClient client;

    /// <summary>
    /// IClassFixture shares one factory, and so one app host, across the class's tests; each test
    /// instance takes its own client from it.
    /// </summary>
    public BackendContractsTests(WebApplicationFactory<Program> factory) => client = factory.CreateClient();

    /// <summary>
    /// Values missing from the query show the shapes' defaults: jam-sessions gives orderBy
    /// CreatedAt and take 20, users gives take 10, take=0 stays 0, and a missing licenseAccountId
    /// comes back as null.
    /// </summary>
    [Theory]
    [InlineData("GET", "/jam-sessions?domain=example.com&name=demo&skip=5", null,
        "{\"domain\":\"example.com\",\"name\":\"demo\",\"orderDesc\":false,\"skip\":5,\"orderBy\":\"CreatedAt\",\"take\":20}")]
    [InlineData("GET", "/jam-sessions/" + Id + "/requests?take=0&orderBy=Url&orderDesc=true", null,
        "{\"id\":\"" + Id + "\",\"orderDesc\":true,\"skip\":0,\"orderBy\":\"Url\",\"take\":0}")]
    [InlineData("GET", "/users?email=a@b.c", null,
        "{\"email\":\"a@b.c\",\"orderDesc\":false,\"skip\":0,\"orderBy\":\"CreatedAt\",\"take\":10}")]
    [InlineData("GET", "/accounts", null, "{\"licenseAccountId\":null}")]
    [InlineData("GET", "/accounts?licenseAccountId=" + Id, null, "{\"licenseAccountId\":\"" + Id + "\"}")]
    [InlineData("POST", "/jam-sessions/" + Id + "/console-logs", "[{},{}]", "{\"id\":\"" + Id + "\",\"consoleLogs\":[{},{}]}")]
    [InlineData("POST", "/jam-sessions/" + Id + "/screenshots", "[{}]", "{\"id\":\"" + Id + "\",\"screenshots\":[{}]}")]
    [InlineData("POST", "/jam-sessions/" + Id + "/requests", "[{},{},{}]", "{\"id\":\"" + Id + "\",\"requests\":[{},{},{}]}")]
    [InlineData("POST", "/jam-sessions/" + Id + "/requests/" + RequestId + "/comments", "{\"text\":\"hi\"}",
        "{\"id\":\"" + Id + "\",\"requestId\":\"" + RequestId + "\",\"commentBody\":{\"text\":\"hi\"}}")]
    [InlineData("PUT", "/comments/" + Id, "{\"text\":\"edit\"}", "{\"id\":\"" + Id + "\",\"commentBody\":{\"text\":\"edit\"}}")]
    public async Task EachRequestShapeBindsFromItsSources(string method, string url, string body, string expected)
    {
        var request = new HttpRequestMessage(new HttpMethod(method), url);
        if (body != null)
        {
            request.Content = new StringContent(body, Encoding.UTF8, "application/json");
        }

        var response = await client.SendAsync(request);

        Assert.Equal(HttpStatusCode.OK, response.StatusCode);
        // The whole body text is compared, so a change in property order, casing or a default
        // fails here even when the values mean the same.
        Assert.Equal(expected, await response.Content.ReadAsStringAsync());
    }

    [Fact]
    public async Task NegativeSkipIsRefused()
    {
        // -1 cannot bind to skip, and [ApiController] answers invalid model state with 400 before
        // the action runs.
        var response = await client.GetAsync("/jam-sessions?skip=-1");

        Assert.Equal(HttpStatusCode.BadRequest, response.StatusCode);
    }
}
