/*
 * Translates each audio file named on the command line, in order, and prints the chat reply to
 * each text.
 */
using System;
using System.Threading.Tasks;

internal class Program
{
    private static async Task Main(string[] args) {
        var openAiService = new OpenAiService();
        // The conversation is created once, before the loop, so each reply sees all earlier turns.
        var chat = openAiService.CreateConversation();

        foreach (var audioFilePath in args) {
            var text = await openAiService.TranslateAudioAsync(audioFilePath);
            chat.AppendUserInput(text);

            var response = await chat.GetResponseFromChatbotAsync();
            Console.WriteLine($"IronManBot: {response}");
        }
    }
}
