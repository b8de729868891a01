/*
 * Progress records that add a total or a message to the base value; ToString shows it, for example
 * "3 of 10".
 */
namespace NorleRo.Classes
{
    public record ProgressTotal : Progress
    {
        public int Total { get; }

        public ProgressTotal(int current, int total) : base(current) => Total = total;

        public override string ToString() => $"{Value} of {Total}";
    }

    public record ProgressMessage : Progress
    {
        public string Message { get; init; } = "";
        public ProgressMessage(int value, string message) : base(value) => Message = message;
        public override string ToString() =>  Message;
    }
}
