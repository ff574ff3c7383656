using System.Diagnostics;
using Xunit;

// Runs each program as its users do, against the stand-in, on speech that flite makes.
public class WhisperTests : IClassFixture<WhisperTests.Stub>
{
    public class Stub : IDisposable
    {
        private readonly Process process;

        public Stub()
        {
            // Four levels up from the test build output is the repository root, so relative
            // project paths such as stubs/OpenAiStub resolve.
            Environment.CurrentDirectory = Path.GetFullPath("../../../..", AppContext.BaseDirectory);
            Environment.SetEnvironmentVariable("OPENAI_API_KEY", "any");
            Environment.SetEnvironmentVariable("OPENAI_API_URL_FORMAT", "http://localhost:5000/{0}/{1}");
            process = Process.Start(new ProcessStartInfo("dotnet", "run --project stubs/OpenAiStub") { RedirectStandardOutput = true });
            // Waits until the stand-in listens, however long its build takes, then drops its log.
            while (!process.StandardOutput.ReadLine().Contains("Now listening"))
            {
            }
            process.StandardOutput.BaseStream.CopyToAsync(Stream.Null);
        }

        public void Dispose() => process.Kill(true);
    }

    // Ends the output with the command's exit code.
    private static string Run(string command)
    {
        // Stderr is merged in, so error messages appear in the output that tests check.
        using var process = Process.Start(new ProcessStartInfo("sh", ["-c", command + " 2>&1; echo exit $?"]) { RedirectStandardOutput = true });
        return process.StandardOutput.ReadToEnd();
    }

    private static string Speak(string words)
    {
        var path = Path.GetTempFileName();
        // The words go inside single quotes, so they must not contain one.
        Run($"flite -voice slt -t '{words}' -o {path}");
        return path;
    }

    [Fact]
    public void Chat_PrintsTheStreamedReplyAsOneLine()
    {
        var output = Run("echo 'Hello there' | dotnet run --project 001_Whisper");
        Assert.Equal("gpt-3.5-turbo heard 1 messages, the last: Hello there\nexit 0\n", output);
    }

    [Fact]
    public void Chat_WithoutKey_PrintsTheErrorAndEndsNormally()
    {
        var output = Run("echo 'Hello there' | env -u OPENAI_API_KEY dotnet run --project 001_Whisper");
        Assert.StartsWith("An error occurred: You must provide API authentication.", output);
        Assert.EndsWith("exit 0\n", output);
    }

    [Fact]
    public async Task TranslateAudioAsync_ReturnsTheWordsSpoken()
    {
        Assert.Equal("good morning", await new OpenAiService().TranslateAudioAsync(Speak("good morning")));
    }

    [Fact]
    public void Bot_RepliesToEachFileInOneConversation()
    {
        var output = Run($"dotnet run --project 002_Whisper -- {Speak("good morning")} {Speak("thank you")}");
        // The second reply counts 3 messages: the first question, the bot's answer and the new
        // question.
        Assert.Equal(
            "IronManBot: gpt-3.5-turbo-0301 heard 1 messages, the last: good morning\n" +
            "IronManBot: gpt-3.5-turbo-0301 heard 3 messages, the last: thank you\nexit 0\n", output);
    }

    [Fact]
    public void Bot_WithMissingFile_FailsWithFileNotFound()
    {
        var output = Run("dotnet run --project 002_Whisper -- missing.wav");
        Assert.Contains("File not found", output);
        // Only a nonzero exit code is accepted here.
        Assert.DoesNotContain("exit 0", output);
    }
}
