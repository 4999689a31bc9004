/*
 * Declares a callback given the hovered channel index and an array of per-channel highlight flags.
 */
namespace Chanalyzer
{
	public delegate void ChannelHighlightDelegate(int channelHovered, bool[] channelHighlighted);
}
