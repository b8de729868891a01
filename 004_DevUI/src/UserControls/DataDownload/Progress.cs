/*
 * Counts positions toward a fixed total and derives a whole-number percentage that is truncated
 * and capped at 100.
 */
namespace DevUI.UserControls.DataDownload
{
    internal class Progress : IProgress
    {
        public int Percent { get; private set; }
        public int CurrentPosition { get; private set; } = 0;
        public int TotalPosition { get; } = 0;

        public Progress(int total)
        {
            TotalPosition = total;
            // A total of zero or less counts as finished at once, and Add then leaves Percent at
            // 100.
            if (!(TotalPosition > 0)) Percent = 100;
        }

        public void Add(int current)
        {
            CurrentPosition += current;
            if (TotalPosition > 0)
            {
                // For example, a total of 3 after adding 1 gives 33.33, stored as 33; reaching 5
                // of 4 gives 125, which is capped at 100.
                double percent = (double)CurrentPosition / TotalPosition * 100;
                Percent = percent > 100d ? 100 : (int)percent;
            }
        }
    }
}
