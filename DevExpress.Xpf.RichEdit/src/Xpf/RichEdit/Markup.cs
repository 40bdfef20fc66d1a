/*
 * Lets XAML name a document source and its format in one object. Setting Source on a provider runs
 * OnDocumentSourceChanged, which combines the new value with the subclass's Format into a new
 * immutable RichEditDocumentSource and stores it in the read-only DocumentSource property. Each
 * concrete provider fixes one DocumentFormat and the image resource name used at design time. A
 * search panel popup menu is also defined here; its show hook returns true without doing anything
 * else.
 */
namespace DevExpress.Xpf.RichEdit {
    using DevExpress.Xpf.Core;
    using DevExpress.Xpf.RichEdit.UI;
    using DevExpress.Xpf.Utils;
    using DevExpress.XtraRichEdit;
    using System.Windows;

    public abstract class RichEditDocumentSourceProvider : DXDesignTimeControl {
        /// <summary>
        /// The change callback runs only when Source actually changes. Until Source is first set,
        /// DocumentSource keeps its null default.
        /// </summary>
        public static readonly DependencyProperty SourceProperty = DependencyPropertyManager.Register("Source", typeof(object), typeof(RichEditDocumentSourceProvider), new PropertyMetadata(null, new PropertyChangedCallback(RichEditDocumentSourceProvider.OnDocumentSourceChanged)));
        /// <summary>
        /// The key is private, so only this class can write DocumentSource. Other code reads it
        /// through DocumentSourceProperty.
        /// </summary>
        static readonly DependencyPropertyKey DocumentSourcePropertyKey = DependencyPropertyManager.RegisterReadOnly("DocumentSource", typeof(RichEditDocumentSource), typeof(RichEditDocumentSourceProvider), new PropertyMetadata((PropertyChangedCallback)null));
        public static readonly DependencyProperty DocumentSourceProperty = DocumentSourcePropertyKey.DependencyProperty;
        /// <summary>
        /// A new wrapper is built on every change instead of the old one being updated, so each
        /// change gives DocumentSource a new reference. If Source is set to null, the result is a
        /// wrapper whose Source is null, not a null DocumentSource.
        /// </summary>
        private static void OnDocumentSourceChanged(DependencyObject d, DependencyPropertyChangedEventArgs e) {
            RichEditDocumentSourceProvider owner = (RichEditDocumentSourceProvider)d;
            // Format is read from the subclass when the change happens. Every shown override
            // returns a constant, so one provider type always pairs its sources with the same
            // format.
            owner.DocumentSource = new RichEditDocumentSource(e.NewValue, owner.Format);
        }

        protected RichEditDocumentSourceProvider() {
        }

        public object Source { get { return GetValue(SourceProperty); } set { SetValue(SourceProperty, value); } }
        /// <summary>
        /// The private setter writes through DocumentSourcePropertyKey. Writing through the public
        /// DependencyProperty would fail because the property is read-only.
        /// </summary>
        public RichEditDocumentSource DocumentSource { get { return (RichEditDocumentSource)GetValue(DocumentSourcePropertyKey.DependencyProperty); } private set { SetValue(DocumentSourcePropertyKey, value); } }
        /// <summary>
        /// Because this member is internal abstract, only types in this assembly can override it.
        /// Code outside the assembly therefore cannot derive a concrete provider.
        /// </summary>
        internal abstract DocumentFormat Format { get; }
    }

    public class DocRichEditDocumentSourceProvider : RichEditDocumentSourceProvider {
        /// <summary>
        /// Each subclass overrides exactly these two members: a fixed format, and an embedded
        /// resource name built from its own class name.
        /// </summary>
        internal override DocumentFormat Format { get { return DocumentFormat.Doc; } }
        protected override string GetDesignTimeImageName() {
            return "DevExpress.XtraRichEdit.Images.DocRichEditDocumentSourceProvider.png";
        }
    }

    public class EPubRichEditDocumentSourceProvider : RichEditDocumentSourceProvider {
        internal override DocumentFormat Format { get { return DocumentFormat.ePub; } }
        protected override string GetDesignTimeImageName() {
            return "DevExpress.XtraRichEdit.Images.EPubRichEditDocumentSourceProvider.png";
        }
    }

    public class HtmlRichEditDocumentSourceProvider : RichEditDocumentSourceProvider {
        internal override DocumentFormat Format { get { return DocumentFormat.Html; } }
        protected override string GetDesignTimeImageName() {
            return "DevExpress.XtraRichEdit.Images.HtmlRichEditDocumentSourceProvider.png";
        }
    }

    public class MhtRichEditDocumentSourceProvider : RichEditDocumentSourceProvider {
        internal override DocumentFormat Format { get { return DocumentFormat.Mht; } }
        protected override string GetDesignTimeImageName() {
            return "DevExpress.XtraRichEdit.Images.MhtRichEditDocumentSourceProvider.png";
        }
    }

    public class OpenDocumentRichEditDocumentSourceProvider : RichEditDocumentSourceProvider {
        internal override DocumentFormat Format { get { return DocumentFormat.OpenDocument; } }
        protected override string GetDesignTimeImageName() {
            return "DevExpress.XtraRichEdit.Images.OpenDocumentRichEditDocumentSourceProvider.png";
        }
    }

    public class OpenXmlRichEditDocumentSourceProvider : RichEditDocumentSourceProvider {
        internal override DocumentFormat Format { get { return DocumentFormat.OpenXml; } }
        protected override string GetDesignTimeImageName() {
            return "DevExpress.XtraRichEdit.Images.OpenXmlRichEditDocumentSourceProvider.png";
        }
    }

    public class PlainTextRichEditDocumentSourceProvider : RichEditDocumentSourceProvider {
        internal override DocumentFormat Format { get { return DocumentFormat.PlainText; } }
        protected override string GetDesignTimeImageName() {
            return "DevExpress.XtraRichEdit.Images.PlainTextRichEditDocumentSourceProvider.png";
        }
    }

    public class RtfRichEditDocumentSourceProvider : RichEditDocumentSourceProvider {
        internal override DocumentFormat Format { get { return DocumentFormat.Rtf; } }
        protected override string GetDesignTimeImageName() {
            return "DevExpress.XtraRichEdit.Images.RtfRichEditDocumentSourceProvider.png";
        }
    }

    public class WordMLRichEditDocumentSourceProvider : RichEditDocumentSourceProvider {
        internal override DocumentFormat Format { get { return DocumentFormat.WordML; } }
        protected override string GetDesignTimeImageName() {
            return "DevExpress.XtraRichEdit.Images.WordMLRichEditDocumentSourceProvider.png";
        }
    }

    /// <summary>
    /// This is an immutable pair of a raw source object and the format it should be read as.
    /// Neither value is checked, so the source may be null.
    /// </summary>
    public class RichEditDocumentSource {
        readonly object source;
        readonly DocumentFormat format;
        public RichEditDocumentSource(object source, DocumentFormat format) {
            this.source = source;
            this.format = format;
        }

        public object Source { get { return source; } }
        public DocumentFormat Format { get { return format; } }
    }
}
namespace DevExpress.Xpf.RichEdit.UI {
    using DevExpress.Xpf.Bars;
    using DevExpress.Xpf.RichEdit.Menu;

    class RichEditSearchPanelPopupMenu : RichEditPopupMenu {
        public RichEditSearchPanelPopupMenu(RichEditControl control) : base(control) {
        }
        /// <summary>
        /// The override returns true and does nothing else.
        /// </summary>
        protected override bool RaiseShowMenu() {
            return true;
        }
    }
}
