namespace Core
{
    /// <summary>
    /// Answers the Core assembly's version as a string.
    /// </summary>
    public static class voj654wo9vro5p06y33e7z8n08lh7e6147679wn1jk9elm8xokh6qkmp9844r0l299
    {
        public static string р1156u4l4085fw66fpesq7g81h6ib5547ksrkc95ca37xyr5r910rx8k498p1oe0yr4t634brdd87tozm5g0b4g7t3mno0tz48m480079515ko6uupor89o9n679wf2cu8h8x()
        {
            return typeof(voj654wo9vro5p06y33e7z8n08lh7e6147679wn1jk9elm8xokh6qkmp9844r0l299).Assembly.GetName().Version?.ToString() ?? "";
        }
    }
}
