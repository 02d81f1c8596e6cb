namespace HTTP
{
    public enum RequestState
    {
        /// <summary>
        /// Waiting is 0, the value of a RequestState field that was never set.
        /// </summary>
        Waiting = 0,
        Reading, // we are reading the response
        Done
    }
}
