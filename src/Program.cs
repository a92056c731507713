/*
 * Signs in to the signing service twice with the same credentials and prints each result. The
 * first attempt goes through the client package's AuthenticationApi, and the second sends a
 * hand-built HttpClient POST. Errors from the first attempt are caught and printed, so the second
 * always runs. The second attempt has no handler, so a failure there ends the program before the
 * final key wait.
 */
using SigniFlow.Connect;
using SigniFlow.Connect.Api;
using SigniFlow.Connect.Client;
using SigniFlow.Connect.Model;
using System;
using System.Net.Http;
using System.Threading.Tasks;

class Program
{
    static async Task Main(string[] args)
    {
        // Replace with actual environment variables or secret management
        string Username = "api.user@mail.example";
        string Password = "<PASSWORD>";

        // Where both attempts sign in
        var serviceUrl = Environment.GetEnvironmentVariable("SIGNING_SERVICE_URL") ?? "https://flow.signflow.co.za";

        // Initializing the SigniFlow Nuget Api
        var config = new Configuration();
        config.BasePath = $"{serviceUrl}/api/signflowapiservicerest.svc";
        var APIInstance = new AuthenticationApi(config);

        // Making a request with the nugetpackage
        Console.WriteLine($"Hitting {config.BasePath} with Username:{Username} using the NugetPackage...");
        LoginRequest loginRequest = new LoginRequest(Username, Password);
        try
        {
            var loginResponse = APIInstance.Login("application/json", loginRequest);
            // The token sits in _TokenField inside the response's TokenField object; a null
            // TokenField would throw here and be caught below.
            Console.WriteLine("Received Token: " + loginResponse.TokenField._TokenField);
        }
        catch (Exception e)
        {
            Console.WriteLine("Error occurred:");
            Console.WriteLine(e);
        }

        Console.WriteLine();
        Console.WriteLine("-----------------------------------------------");
        Console.WriteLine();


        // Making the same request with no use of SigniFlow nugetpackage
        Console.WriteLine($"Hitting {serviceUrl}/API/SignFlowAPIServiceRest.svc/Login with Username:{Username} using plain HttpClient...");
        var client = new HttpClient();
        var request = new HttpRequestMessage(HttpMethod.Post, $"{serviceUrl}/API/SignFlowAPIServiceRest.svc/Login");
        // This JSON body does not read the Username and Password variables, so its values must be
        // kept in step with them by hand.
        var content = new StringContent("{\r\n    \"PasswordField\":\"<PASSWORD>\",\r\n    \"UserNameField\":\"api.user@mail.example\"\r\n}", null, "application/json");
        request.Content = content;
        var response = await client.SendAsync(request);
        // Any non-2xx status throws here without a handler, so the body is never printed.
        response.EnsureSuccessStatusCode();
        Console.WriteLine(await response.Content.ReadAsStringAsync());
        // This waits for input so the output can be read.
        Console.Read();
    }
}
