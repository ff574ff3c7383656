/*
 * Wraps the OpenAI_API library for chat conversations and audio-file transcription, building a new
 * client on each call so that no client state is shared between requests.
 */
using System.Threading.Tasks;
using OpenAI_API;
using OpenAI_API.Chat;

public class OpenAiService
{

    public Conversation CreateConversation()
    {
        return CreateClient().Chat.CreateConversation();
    }

    public async Task<string> TranslateAudioAsync(string audioFilePath)
    {
        return await CreateClient().Transcriptions.GetTextAsync(audioFilePath);
    }

    private static OpenAIAPI CreateClient()
    {
        // The setting points the client at another server, such as the stand-in.
        var client = new OpenAIAPI();
        // If OPENAI_API_URL_FORMAT is unset, the library's default format is kept.
        client.ApiUrlFormat = Environment.GetEnvironmentVariable("OPENAI_API_URL_FORMAT") ?? client.ApiUrlFormat;
        return client;
    }
}
