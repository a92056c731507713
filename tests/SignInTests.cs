/*
 * Starts the signing-service stub and the built back end as dotnet processes, runs the back end
 * against the stub's URL until it exits, and checks its output and exit code.
 */
using System;
using System.Diagnostics;
using Xunit;

public class SignInTests
{
    static Process Start(string folder, string arguments, string url)
    {
        // Swaps the test's bin folder for the target's, keeping the subfolders below bin, then
        // appends the dll and its arguments.
        var info = new ProcessStartInfo("dotnet", AppContext.BaseDirectory.Replace("/tests/bin/", $"/{folder}/bin/") + arguments) { RedirectStandardInput = true, RedirectStandardOutput = true };
        info.Environment["SIGNING_SERVICE_URL"] = url;
        var process = Process.Start(info);
        // Closing input lets any console read in the child return at once instead of blocking.
        process.StandardInput.Close();
        return process;
    }

    static (string Output, int ExitCode) SignIn(string password, int port)
    {
        var url = $"http://127.0.0.1:{port}";
        using var service = Start("stubs/SigningService", $"SigningService.dll --urls {url} --User api.user@mail.example --Password {password}", url);
        // Blocks until the stub logs that it listens, so the back end does not connect too early.
        while (!service.StandardOutput.ReadLine().Contains("Now listening"))
        {
        }
        using var program = Start("src", "BackEnd.dll", url);
        var output = program.StandardOutput.ReadToEnd();
        program.WaitForExit();
        service.Kill();
        return (output, program.ExitCode);
    }

    [Fact]
    public void BothAttemptsSignInWithGoodCredentials()
    {
        var (output, exitCode) = SignIn("<PASSWORD>", 5101);
        Assert.Matches("Received Token: [0-9a-f]{32}", output);
        // The braces match literally, as none of them forms a quantifier.
        Assert.Matches("{\"TokenField\":{\"TokenField\":\"[0-9a-f]{32}\"}}", output);
        Assert.Equal(0, exitCode);
    }

    [Fact]
    public void WrongPasswordIsPrintedThenEndsTheProgram()
    {
        var (output, exitCode) = SignIn("wrong", 5102);
        Assert.Contains("Error occurred:", output);
        Assert.NotEqual(0, exitCode);
    }
}
