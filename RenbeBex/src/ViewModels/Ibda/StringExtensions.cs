using System;

namespace RenbeBex.ViewModels.Ibda
{
    public static class StringExtensions
    {
        /// <summary>The number of whitespace-separated words; 0 for null or blank text.</summary>
        public static int WordCount(this string text) =>
            string.IsNullOrWhiteSpace(text) ? 0 : text.Split((char[])null, StringSplitOptions.RemoveEmptyEntries).Length;
    }
}
