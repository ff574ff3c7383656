using System.Threading.Tasks;
using OpenAI_API;
using OpenAI_API.Chat;

public class OpenAiService
{

    public Conversation CreateConversation()
    {
        // Each call builds a new client, so conversations share no state.
        return new OpenAIAPI().Chat.CreateConversation();
    }

    public async Task<string> TranslateAudioAsync(string audioFilePath)
    {
        // Returns the transcribed text of the file at the given path.
        var result = await new OpenAIAPI().Transcriptions.GetTextAsync(audioFilePath);
        return result;
    }
}
