// Replacement for Master Audio's AudioEventGroup (outside code): the game's interface only names it.
namespace DarkTonic.MasterAudio
{
	public class AudioEventGroup
	{
	}
}
