/*
 * Declares a public enumeration of keys naming templates, styles, brushes and paddings for the
 * control and its comments area. Values are implicit, so BackgroundControlTemplate is 0 and
 * EmptyCommentControlTemplate is 20.
 */
namespace DevExpress.Xpf.RichEdit.Themes {
	public enum RichEditControlThemeKeys {
		BackgroundControlTemplate,
		BorderControlTemplate,
		PrintLayoutViewPageBorderControlTemplate,
		SimpleViewPageBorderControlTemplate,
		DraftViewPageBorderControlTemplate,
		RichEditCommentBorderControlTemplate,
		ResizePicturePlaceholderRectangleStyle,
		SelectionPathStyle,
		PageNumberWindowControlTemplate,
		RichEditBackgroundBrush,
		RichEditForegroundBrush,
		RichEditViewCommentsPresenterControlTemplate,
		CommentsAreaLeftPadding,
		CommentsAreaRightPadding,
		CommentContentPadding,
		CommentMoreButtonStyle,
		CommentLineOffset,
		RibbonTemplate,
		EmptyRibbonTemplate,
		CommentControlTemplate,
		EmptyCommentControlTemplate
	}
}
