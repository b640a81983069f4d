// Plain stand-in for the DG.DeAudio sound library: the game only names its namespace in a using,
// and a namespace needs one type to exist.
namespace DG.DeAudio
{
	internal class DeAudioStandIn
	{
	}
}
