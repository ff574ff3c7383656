/*
 * Declares an empty internal class in the Whisper namespace, which OpenAiService imports.
 */
namespace Whisper {
    internal class NAudioClass {
    }
}
