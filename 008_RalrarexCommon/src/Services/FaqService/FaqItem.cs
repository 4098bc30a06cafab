namespace Ralrarex.Common.Services.FaqService
{
    /// <summary>
    /// One question and its answer.
    /// </summary>
    public class FaqItem
    {
        public string FaqText { get; set; }

        public string Answer { get; set; }
    }
}
