// The start: plays the host's part for a solo lesson.
public static class Program
{
    public static int Main(string[] _args)
    {
        return 0;
    }
}
