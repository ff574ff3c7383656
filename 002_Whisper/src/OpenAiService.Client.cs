using OpenAI_API;

public partial class OpenAiService
{
    // One client serves every call; the setting points it at another server, such as the stand-in.
    private readonly OpenAIAPI client = new OpenAIAPI();

    public OpenAiService()
    {
        client.ApiUrlFormat = Environment.GetEnvironmentVariable("OPENAI_API_URL_FORMAT") ?? client.ApiUrlFormat;
    }
}
