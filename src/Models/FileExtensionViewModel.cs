/*
 * Holds a fixed catalogue of file extensions, each with a readable description, a group name and,
 * for one entry per group, a group icon path. The catalogue is built as a static list. Entries of
 * the same group sit next to each other, so grouping by Group keeps the ten groups in the order
 * they appear here. The icon paths point under _content/Silver.Blazor, which is the static web
 * asset folder of that library. The same audio and video icons are also used by the rich text
 * editor toolbar list.
 */
using System.Collections.Generic;
using System.Linq;

namespace Silver.Blazor.Editor.Models
{
	/// <summary>
	/// A plain data record with four settable string properties and no validation. An instance made
	/// outside the catalogue can leave any of them null.
	/// </summary>
	public class FileExtensionViewModel
	{
		/// <summary>
		/// Each read of this getter runs the whole initializer and returns a brand-new list.
		/// Callers can therefore sort, filter or change the result without affecting later reads.
		/// The cost is that every access allocates all the entries again, so a caller that reads it
		/// in a loop should keep one copy.
		/// </summary>
		public static List<FileExtensionViewModel> Extensions
		{
			get
			{
				// The entries are ordered by group: Text, Image, Video, Audio, Compressed, Data
				// and database, Disc, Email, Font, then Programming. Each group forms one unbroken
				// run. Enumerable.GroupBy yields groups in order of first appearance, so a grouped
				// display follows this same sequence. Adding an extension to the middle of another
				// group's run keeps that group intact under GroupBy, but it breaks code that
				// relies on the runs being contiguous.
				return new List<FileExtensionViewModel>
			{
				new FileExtensionViewModel {
					// Every Extension is lower case, starts with a dot, and appears only once in
					// the list, so it can serve as a dictionary key without collisions. A
					// case-sensitive comparison will not match ".PDF" against ".pdf". One entry,
					// ".tar.gz", spans two dots. A lookup that uses only the text after the last
					// dot (".gz") will not find it, and a lookup on ".tar" lands on the separate
					// Data and database entry instead.
					Extension=".txt",
					Description="Plain text file",
					Group="Text file",
				},
				new FileExtensionViewModel {
					Extension=".tex",
					Description="A LaTeX document file",
					Group="Text file",
				},
				new FileExtensionViewModel {
					Extension=".pdf",
					Description="PDF (Portable Document Format) file",
					Group="Text file",
				},
				new FileExtensionViewModel {
					Extension=".doc",
					Description="Microsoft Word file",
					Group="Text file",
				},
				new FileExtensionViewModel {
					Extension=".docx",
					Description="Microsoft Word file",
					Group="Text file",
				},
				new FileExtensionViewModel {
					Extension=".xls",
					Description="Microsoft Excel file",
					Group="Text file",
				},
				new FileExtensionViewModel {
					Extension=".xlsm",
					Description="Microsoft Excel file",
					Group="Text file",
				},
				new FileExtensionViewModel {
					Extension=".xlsx",
					Description="Microsoft Excel file",
					Group="Text file",
				},
				new FileExtensionViewModel {
					Extension=".ods",
					Description="OpenOffice Calc spreadsheet file",
					Group="Text file",
					GroupIcon="_content/Silver.Blazor/RichTextEditorIcons/text.png"
				},
				new FileExtensionViewModel {
					Extension=".odt",
					Description="OpenOffice Writer document file",
					Group="Text file",
				},
				new FileExtensionViewModel {
					Extension=".rtf",
					Description="Rich text format",
					Group="Text file",
				},
				new FileExtensionViewModel {
					Extension=".wpd",
					Description="WordPerfect document",
					Group="Text file",
				},
				new FileExtensionViewModel {
					Extension=".jpg",
					Description="JPEG (Joint Photographic Experts Group) image",
					Group="Image file",
				},
				new FileExtensionViewModel {
					Extension=".jpeg",
					Description="JPEG (Joint Photographic Experts Group) image",
					Group="Image file",
				},
				new FileExtensionViewModel {
					Extension=".png",
					Description="PNG (portable network graphics) image",
					Group="Image file",
				},
				new FileExtensionViewModel {
					Extension=".svg",
					Description="Scalable Vector Graphics file",
					Group="Image file",
				},
				new FileExtensionViewModel {
					Extension=".gif",
					Description="GIF (graphics interchange format) image",
					Group="Image file",
				},
				new FileExtensionViewModel {
					Extension=".webp",
					Description="WebP image",
					Group="Image file",
				},
				new FileExtensionViewModel {
					Extension=".bmp",
					Description="Bitmap image",
					Group="Image file",
				},
				new FileExtensionViewModel {
					Extension=".ico",
					Description="Icon file",
					Group="Image file",
				},
				new FileExtensionViewModel {
					Extension=".ai",
					Description="Adobe Illustrator file",
					Group="Image file",
					GroupIcon="_content/Silver.Blazor/RichTextEditorIcons/image.png"
				},
				new FileExtensionViewModel {
					Extension=".ps",
					Description="PostScript file",
					Group="Image file",
				},
				new FileExtensionViewModel {
					Extension=".psd",
					Description="PSD (Photoshop document) image",
					Group="Image file",
				},
				new FileExtensionViewModel {
					Extension=".mp4",
					Description="MPEG4 video file",
					Group="Video file",
				},
				new FileExtensionViewModel {
					Extension=".m4v",
					Description="Apple MP4 video file",
					Group="Video file",
				},
				new FileExtensionViewModel {
					Extension=".avi",
					Description="AVI (Audio Video Interleave) file",
					Group="Video file",
					GroupIcon="_content/Silver.Blazor/RichTextEditorIcons/video.png"
				},
				new FileExtensionViewModel {
					Extension=".mkv",
					Description="Matroska Multimedia Container",
					Group="Video file",
				},
				new FileExtensionViewModel {
					Extension=".mov",
					Description="Apple QuickTime movie file",
					Group="Video file",
				},
				new FileExtensionViewModel {
					Extension=".mpg",
					Description="MPEG (Moving Picture Experts Group) video file",
					Group="Video file",
				},
				new FileExtensionViewModel {
					Extension=".mpeg",
					Description="MPEG (Moving Picture Experts Group) video file",
					Group="Video file",
				},
				new FileExtensionViewModel {
					Extension=".wmv",
					Description="Windows Media Video file",
					Group="Video file",
				},
				new FileExtensionViewModel {
					Extension=".rm",
					Description="RealMedia file",
					Group="Video file",
				},
				new FileExtensionViewModel {
					Extension=".webm",
					Description="WebM video file",
					Group="Video file",
				},
				new FileExtensionViewModel {
					Extension=".mp3",
					Description="MP3 audio file",
					Group="Audio file",
				},
				new FileExtensionViewModel {
					Extension=".mpa",
					Description="MPEG-2 audio file",
					Group="Audio file",
				},
				new FileExtensionViewModel {
					Extension=".aif",
					Description="AIF audio file",
					Group="Audio file",
					GroupIcon="_content/Silver.Blazor/RichTextEditorIcons/audio.png"
				},
				new FileExtensionViewModel {
					Extension=".cda",
					Description="CD (compact disc) audio track file",
					Group="Audio file",
				},
				new FileExtensionViewModel {
					Extension=".ogg",
					Description="Ogg Vorbis audio file",
					Group="Audio file",
				},
				new FileExtensionViewModel {
					Extension=".wav",
					Description="WAV file",
					Group="Audio file",
				},
				new FileExtensionViewModel {
					Extension=".wma",
					Description="WMA (Windows Media Audio) audio file",
					Group="Audio file",
				},
				new FileExtensionViewModel {
					Extension=".wpl",
					Description="Windows Media Player playlist",
					Group="Audio file",
				},
				new FileExtensionViewModel {
					Extension=".zip",
					Description="Zip compressed file",
					Group="Compressed file",
				},
				new FileExtensionViewModel {
					Extension=".rar",
					Description="RAR (Roshal ARchive) file",
					Group="Compressed file",
				},
				new FileExtensionViewModel {
					Extension=".tar.gz",
					Description="Tarball compressed file",
					Group="Compressed file",
				},
				new FileExtensionViewModel {
					Extension=".7z",
					Description="7-Zip compressed file",
					Group="Compressed file",
					GroupIcon="_content/Silver.Blazor/RichTextEditorIcons/compress-file.png"
				},
				new FileExtensionViewModel {
					Extension=".pkg",
					Description="Package file",
					Group="Compressed file",
				},
				new FileExtensionViewModel {
					Extension=".rpm",
					Description="Red Hat Package Manager",
					Group="Compressed file",
				},
				new FileExtensionViewModel {
					Extension=".sql",
					Description="SQL database file",
					Group="Data and database file",
				},
				new FileExtensionViewModel {
					Extension=".csv",
					Description="Comma-separated value file",
					Group="Data and database file",
				},
				new FileExtensionViewModel {
					Extension=".xml",
					Description="XML (extensible markup language) file",
					Group="Data and database file",
				},
				new FileExtensionViewModel {
					Extension=".log",
					Description="Log file",
					Group="Data and database file",
				},
				new FileExtensionViewModel {
					Extension=".sav",
					Description="Save file (e.g., game save file)",
					Group="Data and database file",
				},
				new FileExtensionViewModel {
					Extension=".tar",
					Description="Linux / Unix tarball file archive",
					Group="Data and database file",
				},
				new FileExtensionViewModel {
					Extension=".dat",
					Description="Data file",
					Group="Data and database file",
					GroupIcon="_content/Silver.Blazor/RichTextEditorIcons/database.png"
				},
				new FileExtensionViewModel {
					Extension=".db",
					Description="Database file",
					Group="Data and database file",
				},
				new FileExtensionViewModel {
					Extension=".dbf",
					Description="Database file",
					Group="Data and database file",
				},
				new FileExtensionViewModel {
					Extension=".mdb",
					Description="Microsoft Access database file",
					Group="Data and database file",
				},
				new FileExtensionViewModel {
					Extension=".bin",
					Description="Binary disc image",
					Group="Disc file",
					GroupIcon="_content/Silver.Blazor/RichTextEditorIcons/disc-drive.png"
				},
				new FileExtensionViewModel {
					Extension=".iso",
					Description="ISO disc image",
					Group="Disc file",
				},
				new FileExtensionViewModel {
					Extension=".dmg",
					Description="macOS disk image",
					Group="Disc file",
				},
				new FileExtensionViewModel {
					Extension=".toast",
					Description="Toast disc image",
					Group="Disc file",
				},
				new FileExtensionViewModel {
					Extension=".vcd",
					Description="Virtual CD",
					Group="Disc file",
				},
				new FileExtensionViewModel {
					Extension=".email",
					Description="Outlook Express e-mail message file",
					Group="Email file",
					GroupIcon="_content/Silver.Blazor/RichTextEditorIcons/mail.png"
				},
				new FileExtensionViewModel {
					Extension=".eml",
					Description="E-mail message file from multiple e-mail clients, including Gmail",
					Group="Email file",
				},
				new FileExtensionViewModel {
					Extension=".emlx",
					Description="Apple Mail e-mail file",
					Group="Email file",
				},
				new FileExtensionViewModel {
					Extension=".vcf",
					Description="E-mail contact file",
					Group="Email file",
				},
				new FileExtensionViewModel {
					Extension=".fnt",
					Description="Windows font file",
					Group="Font file",
					GroupIcon="_content/Silver.Blazor/RichTextEditorIcons/font.png"
				},
				new FileExtensionViewModel {
					Extension=".fon",
					Description="Generic font file",
					Group="Font file",
				},
				new FileExtensionViewModel {
					Extension=".otf",
					Description="Open type font file",
					Group="Font file",
				},
				new FileExtensionViewModel {
					Extension=".htm",
					Description="HTML (hypertext markup language) file",
					Group="Programming file",
					GroupIcon="_content/Silver.Blazor/RichTextEditorIcons/programming.png"
				},
				new FileExtensionViewModel {
					Extension=".html",
					Description="HTML (hypertext markup language) file",
					Group="Programming file",
				},
				new FileExtensionViewModel {
					Extension=".js",
					Description="JavaScript file",
					Group="Programming file",
				},
				new FileExtensionViewModel {
					Extension=".jsp",
					Description="Java Server Page file",
					Group="Programming file",
				},
				new FileExtensionViewModel {
					Extension=".part",
					Description="Partially downloaded file",
					Group="Programming file",
				},
				new FileExtensionViewModel {
					Extension=".php",
					Description="PHP (PHP: Hypertext Preprocessor) file",
					Group="Programming file",
				},
				new FileExtensionViewModel {
					Extension=".py",
					Description="Python file",
					Group="Programming file",
				},
				new FileExtensionViewModel {
					Extension=".xhtml",
					Description="XHTML (extensible hypertext markup language) file",
					Group="Programming file",
				},
				new FileExtensionViewModel {
					Extension=".apk",
					Description="Android package file",
					Group="Programming file",
				},
				new FileExtensionViewModel {
					Extension=".c",
					Description="C and C++ source code file",
					Group="Programming file",
				},
				new FileExtensionViewModel {
					Extension=".class",
					Description="Java class file",
					Group="Programming file",
				},
				new FileExtensionViewModel {
					Extension=".cpp",
					Description="C++ source code file",
					Group="Programming file",
				},
				new FileExtensionViewModel {
					Extension=".h",
					Description="C, C++, and Objective-C header file",
					Group="Programming file",
				},
				new FileExtensionViewModel {
					Extension=".asp",
					Description="Active Server Page file",
					Group="Programming file",
				},
				new FileExtensionViewModel {
					Extension=".aspx",
					Description="Active Server Page file",
					Group="Programming file",
				},
				new FileExtensionViewModel {
					Extension=".css",
					Description="Cascading Style Sheet file",
					Group="Programming file",
				},
				new FileExtensionViewModel {
					Extension=".java",
					Description="Java Source code file",
					Group="Programming file",
				},
				new FileExtensionViewModel {
					Extension=".sh",
					Description="Bash shell script",
					Group="Programming file",
				},
				new FileExtensionViewModel {
					Extension=".swift",
					Description="Swift source code file",
					Group="Programming file",
				},
				new FileExtensionViewModel {
					Extension=".vb",
					Description="Visual Basic file",
					Group="Programming file",
				},
			};
			}
		}
		/// <summary>
		/// The suffix including its leading dot, exactly as listed in the catalogue. Within the
		/// catalogue it is the only field that is unique per entry.
		/// </summary>
		public string Extension { get; set; }
		/// <summary>
		/// Readable text for the extension. Several entries share the same text (".jpg" and
		/// ".jpeg", or ".doc" and ".docx"), so it cannot identify an extension on its own.
		/// </summary>
		public string Description { get; set; }
		/// <summary>
		/// The name of the category this extension belongs to. The catalogue uses exactly ten
		/// distinct values, and matching them is case-sensitive string equality. An entry with a
		/// misspelled group name would form an extra group of its own rather than joining the
		/// intended one.
		/// </summary>
		public string Group { get; set; }
		/// <summary>
		/// Set on exactly one entry per group and left null on all the others, and that entry is
		/// not always the first of its group. For "Text file", the first entry (.txt) has no icon
		/// while .ods carries text.png. Taking group.First().GroupIcon therefore yields null,
		/// whereas taking the first non-null GroupIcon within the group yields the icon path.
		/// </summary>
		public string GroupIcon { get; set; }

	}
}
