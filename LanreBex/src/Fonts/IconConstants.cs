/*
 * Names single-character strings for icons, so code can refer to a glyph by name instead of by its
 * code point. Each value is one UTF-16 character in the Unicode Private Use Area (U+E000 to
 * U+F8FF). That range has no standard glyphs, so the text shows as an icon only when drawn with a
 * font that maps these code points.
 */
using System.Collections.Generic;

namespace LanreBex.Fonts
{
    public class IconConstants
    {
        /// <summary>
        /// A nested static holder: callers reach a glyph as IconConstants.IconConstants1.Name, and
        /// the outer class holds nothing else.
        /// </summary>
        public static class IconConstants1
        {
            /// <summary>
            /// Each name is tied to its code point one by one; renaming a constant changes nothing
            /// on screen, while changing the escape changes which glyph appears.
            /// </summary>
            public const string Truck = "\ue800";
            public const string List = "\ue801";
            public const string ChartBar = "\ue802";
            public const string Star = "\ue803";
            public const string OkCircled = "\ue804";
            public const string PlusCircled = "\ue805";
            public const string MinusCircled = "\ue806";
            public const string HelpCircled = "\ue807";
            public const string InfoCircled = "\ue808";
            public const string Home = "\ue809";
            public const string Th = "\ue80a";
            public const string Lock = "\ue80b";
            public const string LockOpen = "\ue80c";
            public const string Tag = "\ue80d";
            public const string Download = "\ue80e";
            public const string Upload = "\ue80f";
            public const string Print = "\ue810";
            public const string Attention = "\ue811";
            public const string AttentionCircled = "\ue812";
            public const string Location = "\ue813";
            public const string Cog = "\ue814";
            public const string Floppy = "\ue815";
            public const string Edit = "\ue816";
            public const string ZoomIn = "\ue817";
            public const string Pencil = "\ue818";
            public const string CancelCircled = "\ue819";
            public const string Barcode = "\ue81a";
            public const string Qrcode = "\ue81b";
            public const string Eye = "\ue81c";
            public const string Block = "\ue81d";
            public const string Spin1 = "\ue830";
            public const string Spin2 = "\ue831";
            public const string LeftCircled = "\uf0a8";
            public const string RightCircled = "\uf0a9";
            public const string UpCircled = "\uf0aa";
            public const string DownCircled = "\uf0ab";
            public const string Menu = "\uf0c9";
            public const string ListBullet = "\uf0ca";
            public const string ListNumbered = "\uf0cb";
            public const string DownloadCloud = "\uf0ed";
            public const string UploadCloud = "\uf0ee";
            public const string Smile = "\uf118";
            public const string Info = "\uf129";
            public const string AngleCircledLeft = "\uf137";
            public const string AngleCircledRight = "\uf138";
            public const string AngleCircledUp = "\uf139";
            public const string AngleCircledDown = "\uf13a";
            public const string LockOpenAlt = "\uf13e";
            public const string Ellipsis = "\uf141";
            public const string EllipsisVert = "\uf142";
            public const string PlayCircled = "\uf144";
            public const string PencilSquared = "\uf14b";
            public const string LinkExtAlt = "\uf14c";
            public const string DocTextInv = "\uf15c";
            public const string ThumbsUpAlt = "\uf164";
            public const string ThumbsDownAlt = "\uf165";
            public const string FilePdf = "\uf1c1";
            public const string FileWord = "\uf1c2";
            public const string FileExcel = "\uf1c3";
            public const string FilePowerpoint = "\uf1c4";
            public const string ShareSquared = "\uf1e1";
            public const string Wifi1 = "\uf1eb";
            public const string Trash = "\uf1f8";
            public const string ProductHunt = "\uf288";
            public const string Vkontakte = "\uf354";
        }
    }
}
