// Stands in for the OpenAI service, which no machine here reaches, serving only the calls that
// 001_Whisper and 002_Whisper make. No language model can be had here, so a chat reply is made
// from the request; speech is recognised by pocketsphinx and taken as already English.
using System.Diagnostics;
using System.Text.Json;
using System.Text.Json.Nodes;

var app = WebApplication.Create(args);

app.MapPost("/v1/chat/completions", (JsonObject body) =>
{
    var messages = body["messages"].AsArray();
    // The package sends each message's content as an array of parts.
    var text = string.Concat(messages[^1]["content"].AsArray().Select(part => (string)part["text"]));
    var reply = $"{body["model"]} heard {messages.Count} messages, the last: {text}";
    if (body["stream"]?.GetValue<bool>() != true)
    {
        return Results.Json(new { choices = new[] { new { message = new { role = "assistant", content = reply } } } });
    }

    // One event a word, with the space before it.
    var events = reply.Split(' ').Select((word, i) => i == 0 ? word : " " + word)
        .Select(word => $"data: {JsonSerializer.Serialize(new { choices = new[] { new { delta = new { content = word } } } })}\n\n");
    return Results.Text(string.Concat(events) + "data: [DONE]\n\n", "text/event-stream");
});

async Task<string> Hear(HttpRequest request)
{
    var path = Path.GetTempFileName();
    using (var stream = File.Create(path))
    {
        await (await request.ReadFormAsync()).Files["file"].CopyToAsync(stream);
    }

    var start = new ProcessStartInfo("pocketsphinx_continuous", ["-infile", path, "-logfn", "/dev/null"]);
    start.RedirectStandardOutput = true;
    // Each utterance comes on a line of its own.
    using var process = Process.Start(start);
    var heard = await process.StandardOutput.ReadToEndAsync();
    File.Delete(path);
    return string.Join(' ', heard.Split('\n', StringSplitOptions.RemoveEmptyEntries));
}

app.MapPost("/v1/audio/transcriptions", Hear);
app.MapPost("/v1/audio/translations", Hear);

app.Run();
