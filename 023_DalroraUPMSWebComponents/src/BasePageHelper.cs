/*
 * Builds the stylesheet link markup that BasePage inserts into each page header.
 */
using System.Text;
using Dalrora.UPMS.Components.Config;

namespace Dalrora.UPMS.WebComponents
{
    internal class BasePageHelper
    {
        public static string GetCommonStylesheetsMustbeLoaded(Theme theme)
        {
            StringBuilder builder = new StringBuilder();
            builder.AppendLine();
            // A leading blank line, then a link to main.css inside the theme's stylesheets folder.
            builder.AppendLine("<link href=\"" + theme.StylesheetsFolder + "/main.css\" type=\"text/css\" rel=\"Stylesheet\" />");
            return builder.ToString();
        }


        
    }
}
