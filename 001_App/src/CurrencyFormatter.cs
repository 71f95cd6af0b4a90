using System;
using CalendarService;

/// <summary>
/// Writes an amount out in words for invoices, e.g. 1250.5 in dollars as "One Thousand Two Hundred
/// Fifty Dollars Fifty Cents".
/// </summary>
internal static class CurrencyFormatter
{
    private static readonly string[] Ones = { "Zero", "One", "Two", "Three", "Four", "Five", "Six", "Seven", "Eight", "Nine", "Ten",
        "Eleven", "Twelve", "Thirteen", "Fourteen", "Fifteen", "Sixteen", "Seventeen", "Eighteen", "Nineteen" };
    private static readonly string[] Tens = { "", "", "Twenty", "Thirty", "Forty", "Fifty", "Sixty", "Seventy", "Eighty", "Ninety" };
    private static readonly string[] Scales = { "", " Thousand", " Million", " Billion", " Trillion" };

    /// <summary>
    /// The whole units in words with the currency's main unit name, then the hundredths, if any,
    /// with its sub unit name. Empty when no currency is set.
    /// </summary>
    internal static string ToWords(double amount, Currency currency)
    {
        if (currency == null)
        {
            return string.Empty;
        }
        long hundredths = (long)Math.Round(Math.Abs(amount) * 100);
        string words = InWords(hundredths / 100) + " " + currency.MainUnitName;
        if (hundredths % 100 > 0)
        {
            words += " " + InWords(hundredths % 100) + " " + currency.SubUnitName;
        }
        return words;
    }

    private static string InWords(long number)
    {
        if (number == 0)
        {
            return Ones[0];
        }
        string words = string.Empty;
        for (int scale = 0; number > 0; scale++, number /= 1000)
        {
            int group = (int)(number % 1000);
            if (group > 0)
            {
                words = GroupInWords(group) + Scales[scale] + (words.Length > 0 ? " " + words : string.Empty);
            }
        }
        return words;
    }

    // 1 to 999
    private static string GroupInWords(int number)
    {
        string words = number >= 100 ? Ones[number / 100] + " Hundred" : string.Empty;
        number %= 100;
        if (number == 0)
        {
            return words;
        }
        string rest = number < 20 ? Ones[number] : Tens[number / 10] + (number % 10 > 0 ? " " + Ones[number % 10] : string.Empty);
        return words.Length > 0 ? words + " " + rest : rest;
    }
}
