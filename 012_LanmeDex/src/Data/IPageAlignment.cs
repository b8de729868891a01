/*
 * Describes how data is laid out in pages and blocks, and derives how many data records fit in one
 * block.
 */
using System;
using NorleRo.Classes;

namespace LanmeDex.Data
{
    public interface IPageAlignment
    {
        public static IPageAlignment Empty { get; } = new PageAlignment();
        public static IPageAlignment DontCare { get; } = new PageAlignment() { DataSize = 512 };

        private static PageAlignmentAnalyzer alignmentAnalyzer = new PageAlignmentAnalyzer();


        int PageSize { get; } 
        int MinAmountPages { get; } 
        int BlockSize { get; } 
        int DataSize { get; } 


        public int SampleSetCount
        {
            // Multiplies before dividing, and the division is integer division. With BlockSize 4,
            // PageSize 256 and DataSize 512, the result is 1024 / 512 = 2. A DataSize of zero
            // throws.
            get => BlockSize * PageSize / DataSize;
        }
        static Validation<PageAlignment> GetAlignment(Type bytefield) => alignmentAnalyzer.Analyze(bytefield);
    }
}
