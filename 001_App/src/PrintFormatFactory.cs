/*
 * Creates the default PrintFormat and converts its stored text back into WPF values.
 * CreatePrintFormat saves alignments, weights and colours as strings. ParseHorizontalAlignment,
 * ParseFontWeight and ParseColor turn those strings back into HorizontalAlignment, FontWeight and
 * Color for the print builder.
 */
using System;
using System.Windows;
using System.Windows.Media;
using System.Windows.Controls;
using CalendarService;

 internal sealed class PrintFormatFactory
    {
        internal static System.Windows.FontWeightConverter FontWeightConverter = new System.Windows.FontWeightConverter();
        /// <summary>
        /// The defaults are a 100 by 50 logo, centered, with HeaderPrintOption 0, which
        /// CreateHeaderGrid draws as the name and address without the logo. Four fonts follow: the
        /// company header at size 20 centered, the address at 12 centered, the terms at 10 left and
        /// the default at 12 left.
        /// </summary>
        internal static PrintFormat CreatePrintFormat()
        {
            PrintFormat format = new PrintFormat();

            format.LogoHeight = 50;
            format.LogoWidth = 100;
            format.HeaderPrintOption = 0;
            format.LogoAlignment = System.Windows.HorizontalAlignment.Center.ToString();

            FontDetails ControlFormat = new FontDetails();
            // FontColor is assigned twice in each block. The later Colors.Black.ToString() value,
            // #FF000000, is the one kept, and ParseColor reads it back as black.
            ControlFormat.FontColor = ResourceStrings.rd(2130898687);
            ControlFormat.FontFamily = ResourceStrings.rd(2130843296);
            ControlFormat.FontSize = 20;
            ControlFormat.FontWeight = ResourceStrings.rd(2130898635);
            ControlFormat.HorizontalAlignment = System.Windows.HorizontalAlignment.Center.ToString();
            ControlFormat.FontColor = System.Windows.Media.Colors.Black.ToString();
            format.CompanyHeaderFont = ControlFormat;

            ControlFormat = new FontDetails();
            ControlFormat.FontColor = ResourceStrings.rd(2130898687);
            ControlFormat.FontFamily = ResourceStrings.rd(2130843296);
            ControlFormat.FontSize = 12;
            ControlFormat.FontWeight = ResourceStrings.rd(2130898646);
            ControlFormat.HorizontalAlignment = System.Windows.HorizontalAlignment.Center.ToString();
            ControlFormat.FontColor = System.Windows.Media.Colors.Black.ToString();
            format.AddressFont = ControlFormat;

            ControlFormat = new FontDetails();
            ControlFormat.FontColor = ResourceStrings.rd(2130898687);
            ControlFormat.FontFamily = ResourceStrings.rd(2130843296);
            ControlFormat.FontSize = 10;
            ControlFormat.FontWeight = ResourceStrings.rd(2130898646);
            ControlFormat.HorizontalAlignment = System.Windows.HorizontalAlignment.Left.ToString();
            ControlFormat.FontColor = System.Windows.Media.Colors.Black.ToString();
            format.TermsAndConditionsFont = ControlFormat;

            ControlFormat = new FontDetails();
            ControlFormat.FontColor = ResourceStrings.rd(2130898687);
            ControlFormat.FontFamily = ResourceStrings.rd(2130843296);
            ControlFormat.FontSize = 12;
            ControlFormat.FontWeight = ResourceStrings.rd(2130898646);
            ControlFormat.HorizontalAlignment = System.Windows.HorizontalAlignment.Left.ToString();
            ControlFormat.FontColor = System.Windows.Media.Colors.Black.ToString();
            format.DefaultFont = ControlFormat;

            return format;
        }
        internal static System.Windows.FontWeight ParseFontWeight(string value)
        {
            // FontWeightConverter throws for text it does not recognise.
            return ((System.Windows.FontWeight)FontWeightConverter.ConvertFromString(value));
        }
        internal static System.Windows.Media.FontFamily CreateFontFamily(string family)
        {
            return new System.Windows.Media.FontFamily(family);
        }
        /// <summary>
        /// Blank text yields black. Other text goes through ColorConverter, which accepts named
        /// colours and hex forms such as #FF000000 and throws for anything else.
        /// </summary>
        internal static System.Windows.Media.Color ParseColor(string colorString)
        {
            if (string.IsNullOrWhiteSpace(colorString))
                return System.Windows.Media.Colors.Black;
            else
                return ((System.Windows.Media.Color)System.Windows.Media.ColorConverter.ConvertFromString(colorString));
        }
        /// <summary>
        /// Enum.TryParse here is case-sensitive and also accepts numeric text. Null, empty or
        /// unknown names fall back to Center.
        /// </summary>
        internal static System.Windows.HorizontalAlignment ParseHorizontalAlignment(string value)
        {
            System.Windows.HorizontalAlignment alignment;
            if (Enum.TryParse(value, out alignment))
            {
                return alignment;
            }
            return System.Windows.HorizontalAlignment.Center;
        }
    }
