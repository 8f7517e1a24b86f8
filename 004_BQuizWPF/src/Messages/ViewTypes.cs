namespace BQuiz.WPF.Messages
{
    /// <summary>
    /// The views that a Message can ask to open; ViewMapping gives the window of each.
    /// </summary>
    public enum ViewTypes
    {
        GameSetup,
        Round,
        RespondQuestion
    }
}
