// Stand-in for the signing service's client package: only the members that src/Program.cs calls.
using SigniFlow.Connect.Client;
using SigniFlow.Connect.Model;
using System.Net.Http;
using System.Text.Json;
using System.Text.Json.Serialization;

namespace SigniFlow.Connect.Client
{
    public class Configuration
    {
        public string BasePath { get; set; }
    }
}

namespace SigniFlow.Connect.Model
{
    public class LoginRequest
    {
        public LoginRequest(string username, string password)
        {
            UserNameField = username;
            PasswordField = password;
        }

        public string UserNameField { get; }
        public string PasswordField { get; }
    }

    public class LoginResponse
    {
        public TokenField TokenField { get; set; }
    }

    public class TokenField
    {
        [JsonPropertyName("TokenField")]
        public string _TokenField { get; set; }
    }
}

namespace SigniFlow.Connect.Api
{
    public class AuthenticationApi
    {
        private readonly Configuration configuration;

        public AuthenticationApi(Configuration configuration)
        {
            this.configuration = configuration;
        }

        public LoginResponse Login(string contentType, LoginRequest request)
        {
            var content = new StringContent(JsonSerializer.Serialize(request), null, contentType);
            var response = new HttpClient().Send(new HttpRequestMessage(HttpMethod.Post, $"{configuration.BasePath}/Login") { Content = content });
            response.EnsureSuccessStatusCode();
            return JsonSerializer.Deserialize<LoginResponse>(response.Content.ReadAsStream());
        }
    }
}
