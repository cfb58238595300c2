// Stand-in for the UI kit's callback entry.
public class EventDelegate
{
}
