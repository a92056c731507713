// Stand-in for the signing service: answers sign-ins for the one account given at start.
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Http;
using System;
using System.Text.Json;

class Program
{
    static void Main(string[] args)
    {
        var app = WebApplication.Create(args);
        var user = app.Configuration["User"];
        var password = app.Configuration["Password"];
        app.MapPost("/api/signflowapiservicerest.svc/Login", (JsonElement body) =>
            body.GetProperty("UserNameField").GetString() == user && body.GetProperty("PasswordField").GetString() == password
                ? Results.Text(JsonSerializer.Serialize(new { TokenField = new { TokenField = Guid.NewGuid().ToString("N") } }), "application/json")
                : Results.Unauthorized());
        app.Run();
    }
}
