/*
 * Reads one console line and sends it as the user message of a new conversation, then writes the
 * reply chunk by chunk; any exception prints only its message.
 */
using System;
using System.Threading.Tasks;

class Program
{
    static async Task Main(string[] args)
    {
        var openAiService = new OpenAiService();

        try
        {
            var userInput = Console.ReadLine();
            var conversation = openAiService.CreateConversation();
            conversation.AppendUserInput(userInput);

            await conversation.StreamResponseFromChatbotAsync((progress) => Console.Write(progress));
            // Ends the line that the streamed chunks left open.
            Console.WriteLine();
        }
        catch (Exception ex)
        {
            Console.WriteLine($"An error occurred: {ex.Message}");
        }
    }
}
