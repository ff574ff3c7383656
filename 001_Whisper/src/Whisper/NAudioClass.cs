/*
 * Declares a disposable recorder whose start, stop and dispose methods have empty bodies.
 */
namespace Whisper
{
	class NAudioClass : IDisposable
	{
		public void StartRecording()
		{
		}

		public void StopRecording()
		{
		}

		public void Dispose()
		{
		}
	}

}
