/// <summary>
/// What a Facebook or Twitter post tells of.
/// </summary>
public enum FEEDMESSAGE
{
	FEED_HELL,
	FEED_GRADE
}
