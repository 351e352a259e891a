/*
 * Supplies the rich text editor toolbar data as two static factory methods. GetToolbarList maps
 * each toolbar item key to a three-element string list. GetDefaultToolbar names the keys used by
 * default, and all of them exist in that map. Both methods build a fresh collection on every call,
 * so callers may change what they receive freely. Icon paths point under the
 * _content/Silver.Blazor static web asset folder.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Silver.Blazor.Editor.Models
{
	public class RichTextEditorViewModel
	{
		/// <summary>
		/// Dictionary keys use the default ordinal, case-sensitive comparer, so "fontsize" does not
		/// find "FontSize". Each value list has a fixed layout: index 0 is a short name, index 1 is
		/// the icon path, and index 2 is a description sentence. Code that reads by index depends
		/// on every list having all three elements, which each entry here does.
		/// </summary>
		public static Dictionary<string,List<string>> GetToolbarList()
		{
			// The collection initializer calls Add for each pair, so a repeated key would throw
			// ArgumentException on every call to this method. Several keys differ from their index
			// 0 name, for example CreateLink gives "Hyperlink" and Image gives "Images", so the
			// key must be kept rather than read back from the list. SourceCode and InsertCode
			// share the same icon file. From Bold onward, the description strings are empty.
			return new Dictionary<string, List<string>> {
			{
				"Undo", new List<string>() { "Undo", "_content/Silver.Blazor/RichTextEditorIcons/undo.png", "Allows you to undo the actions." }},
			{
				"Redo", new List<string>() { "Redo", "_content/Silver.Blazor/RichTextEditorIcons/redo.png", "Allows you to redo the actions."}},
				{
				"Alignments", new List<string>() { "Alignment", "_content/Silver.Blazor/RichTextEditorIcons/alignments.png", "Aligns the content with the left, center, and right margins." } },
				{
				"OrderedList", new List<string>() { "OrderedList", "_content/Silver.Blazor/RichTextEditorIcons/order-list.png", "Creates a new list item(numbered)."}},
				{
				"UnorderedList", new List<string>() { "UnorderedList", "_content/Silver.Blazor/RichTextEditorIcons/unorder-list.png", "Allows you to undo the actions." } },
				{
				"Indent", new List<string>() { "UnIndentdo", "_content/Silver.Blazor/RichTextEditorIcons/increase-indent.png", "Allows you to increase the content's indentation level. " } },
				{
				"Outdent", new List<string>() { "Outdent", "_content/Silver.Blazor/RichTextEditorIcons/decrease-indent.png", "Allows you to decrease the content's indentation level." } },
				{
				"CreateLink", new List<string>() { "Hyperlink", "_content/Silver.Blazor/RichTextEditorIcons/create-link.png", "Creates a hyperlink from a text or image to a specific location in the content." } },
				{
				"Image", new List<string>() { "Images", "_content/Silver.Blazor/RichTextEditorIcons/insert-image.png", "Inserts an image from an online source or local computer." } },
				{
				"LowerCase", new List<string>() { "LowerCase", "_content/Silver.Blazor/RichTextEditorIcons/lower-case.png", "Change the selected content to lower case." } },
				{
				"UpperCase", new List<string>() { "UpperCase", "_content/Silver.Blazor/RichTextEditorIcons/upper-case.png", "Change the selected content to upper case." } },
				{
				"SubScript", new List<string>() { "SubScript", "_content/Silver.Blazor/RichTextEditorIcons/sub-script.png", " Makes the selected text as subscript (lower)." } },
				{
				"SuperScript", new List<string>() { "SuperScript", "_content/Silver.Blazor/RichTextEditorIcons/super-script.png", " Makes the selected text as superscript (higher)." } },
				{
				"Print", new List<string>() { "Print", "_content/Silver.Blazor/RichTextEditorIcons/print.png", "Allows the editor's content to be printed. " } },
				{
				"FontName", new List<string>() { "FontName", "_content/Silver.Blazor/RichTextEditorIcons/font-name.png", "Defines the fonts that appear in the Rich Text Editor's Font Family DropDownList." } },
				{
				"FontSize", new List<string>() { "FontSize", "_content/Silver.Blazor/RichTextEditorIcons/font-size.png", "Defines the font sizes that appear under the Font Size DropDownList from the Rich Text Editor's toolbar."  } },
				{
				"FontColor", new List<string>() { "FontColor", "_content/Silver.Blazor/RichTextEditorIcons/font-color.png", "Specifies an array of colors that can be used in the color popup for the font color." } },
				{
				"BackgroundColor", new List<string>() { "BackgroundColor", "_content/Silver.Blazor/RichTextEditorIcons/background-color.png", "Specifies an array of colors that can be used in the color popup for the background color." } },
				{
				"Formats", new List<string>() { "Format", "_content/Silver.Blazor/RichTextEditorIcons/formats.png", "An Object with the options that will appear in the Paragraph Format dropdown from the toolbar." } },
				{
				"Blockquote", new List<string>() { "UBlockquotendo", "_content/Silver.Blazor/RichTextEditorIcons/blockquote.png", "Blockquotes visually highlight important text within an editor, emphasizing key information or quotations." } },
				{
				"StrikeThrough", new List<string>() { "StrikeThrough", "_content/Silver.Blazor/RichTextEditorIcons/strikethrough.png", "Applies double line strike through formatting for the selected text." } },
				{
				"ClearFormat", new List<string>() { "ClearFormat", "_content/Silver.Blazor/RichTextEditorIcons/clear-format.png", "The clear format tool is useful for removing all formatting styles from currently selected text, such as bold, italic, underline, color, superscript, subscript, and more. As a result, all the text formatting will be cleared and returned to its default styles." } },
				{
				"FullScreen", new List<string>() { "FullScreen", "_content/Silver.Blazor/RichTextEditorIcons/maximize.png", "Stretches the editor to the maximum width and height of the browser window." } },
				{
				"SourceCode", new List<string>() { "SourceCode", "_content/Silver.Blazor/RichTextEditorIcons/code-view.png", "The Rich Text Editor allows users to directly edit HTML code via \"Source View\". If you make any modifications in the source view directly, synchronise with the design view." } },
				{
				"NumberFormatList", new List<string>() { "NumberFormatList", "_content/Silver.Blazor/RichTextEditorIcons/number-format.png", "Allows to create list items with various list style types(numbered). " } },
				{
				"BulletFormatList", new List<string>() { "BulletFormatList", "_content/Silver.Blazor/RichTextEditorIcons/bullet-format.png", "Allows to create list items with various list style types(bulleted)." } },
				{
				"Bold", new List<string>() { "Bold", "_content/Silver.Blazor/RichTextEditorIcons/bold.png", "" } },
				{
				"Italic", new List<string>() { "Italic", "_content/Silver.Blazor/RichTextEditorIcons/italic.png", "" } },
				{
				"Underline", new List<string>() { "Underline", "_content/Silver.Blazor/RichTextEditorIcons/underline.png", "" } },
				{
				"CreateTable", new List<string>() { "CreateTable", "_content/Silver.Blazor/RichTextEditorIcons/table.png", "" } },
				{
				"Audio", new List<string>() { "Audio", "_content/Silver.Blazor/RichTextEditorIcons/audio.png", "" } },
				{
				"Video", new List<string>() { "Video", "_content/Silver.Blazor/RichTextEditorIcons/video.png", "" } },
				{
				"Minimize", new List<string>() { "Minimize", "_content/Silver.Blazor/RichTextEditorIcons/minimize.png", "" } },
				{
				"Preview", new List<string>() { "Preview", "_content/Silver.Blazor/RichTextEditorIcons/view.png", "" } },
				{
				"InsertCode", new List<string>() { "InsertCode", "_content/Silver.Blazor/RichTextEditorIcons/code-view.png", "" } },
				{
				"RemoveLink", new List<string>() { "RemoveLink", "_content/Silver.Blazor/RichTextEditorIcons/unlink.png", "" } },
			};
		}

		/// <summary>
		/// Returns the keys of the items shown by default. Each key here (FontSize, Print,
		/// UpperCase) exists in GetToolbarList, so indexing that dictionary with them will not
		/// throw KeyNotFoundException. A key added here must also be added there.
		/// </summary>
		public static List<string> GetDefaultToolbar()
		{
			// The list order is the order in which the keys are returned, and a new list is
			// created on each call.
			return new List<string> { "FontSize", "Print", "UpperCase" };
		}
	}
}
