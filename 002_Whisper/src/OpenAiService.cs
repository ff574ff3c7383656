/*
 * Gets English text from an audio file through the OpenAI translation call and builds a chat
 * conversation with a fixed model and temperature. Both go through the same client member of this
 * partial class.
 */
using OpenAI_API;
using OpenAI_API.Chat;
using OpenAI_API.Models;
using System;
using System.IO;
using System.Threading.Tasks;
using Whisper;

public partial class OpenAiService
{
    public async Task<string> TranslateAudioAsync(string audioFilePath)
    {
        // Checks the path first, so a missing file fails before any network request.
        if (!File.Exists(audioFilePath))
        {
            throw new ArgumentException("File not found", audioFilePath);
        }

        try
        {
            return await client.Translations.GetTextAsync(audioFilePath);
        }
        catch (Exception ex)
        {
            Console.WriteLine("Error translating audio: " + ex.Message);
            // Logs the error, then rethrows with the original stack, so the caller still sees the
            // failure.
            throw;
        }
    }

    public Conversation CreateConversation()
    {
        var chat = client.Chat.CreateConversation();
        chat.Model = "gpt-3.5-turbo-0301";
        chat.RequestParameters.Temperature = 0.6;
        return chat;
    }
}
