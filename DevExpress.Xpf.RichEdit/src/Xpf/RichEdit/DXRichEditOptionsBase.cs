/*
 * Mirrors a notification options object as freezable dependency properties and keeps the two in
 * sync in both directions. SetSource detaches any earlier source, runs the subclass's source
 * update and then its own-property update, and only then subscribes to the source's Changed event.
 * Invalidate unsubscribes and drops the source. Writes made through UpdateSourceProperty hold
 * updateLocker, so Changed events they raise do not echo back into this object's properties.
 */
using System;
using System.Windows;
using DevExpress.Xpf.Core;
using DevExpress.Utils;
using DevExpress.Utils.Controls;
using DevExpress.XtraRichEdit.Commands;
using DevExpress.Xpf.RichEdit.Internal;
using DevExpress.Xpf.Bars.XtraEditorsLike;
namespace DevExpress.Xpf.RichEdit {
	public abstract class DXRichEditOptionsBase<T> : Freezable where T : RichEditNotificationOptions {
		#region Fields
		T source;
		#endregion
		/// <summary>
		/// OnSourcePropertyChanged checks this lock to ignore changes caused by this object's own
		/// writes to the source.
		/// </summary>
		Locker updateLocker = new Locker();
		protected abstract void UpdateOwnProperties();
		protected abstract void UpdateSourceProperties();
		#region Properties
		protected static U GetDefaultValue<U>(DependencyProperty property) {
			return (U)property.DefaultMetadata.DefaultValue;
		}
		protected internal T Source { get { return source; } }
		#endregion
		void SubscribeToSourceChanged() {
			source.Changed += OnSourcePropertyChanged;
		}
		void UnsubscribeFromSourceChanged() {
			source.Changed -= OnSourcePropertyChanged;
		}
		/// <summary>
		/// Equal values are skipped, so no change notification fires. SetCurrentValue leaves an
		/// existing binding in place.
		/// </summary>
		protected void SetPropertyValue(DependencyProperty dependencyProperty, object value) {
			if(!object.Equals(GetValue(dependencyProperty), value))
				SetCurrentValue(dependencyProperty, value);
		}
		protected void ResetProperty(DependencyProperty dependencyProperty) {
			// The property's default value must be a bool, or the cast fails.
			SetPropertyValue(dependencyProperty, GetDefaultValue<bool>(dependencyProperty));
		}
		/// <summary>
		/// Returns false without running the action when no source is attached. Otherwise the
		/// action runs with updateLocker held.
		/// </summary>
		protected bool UpdateSourceProperty(Action action) {
			if(source == null)
				return false;
			updateLocker.DoLockedAction(action);
			return true;
		}
		#region FromNotificationOptions
		protected internal virtual void Invalidate() {
			if(source != null)
				UnsubscribeFromSourceChanged();
			source = null;
		}
		protected internal virtual void SetSource(T source) {
			Guard.ArgumentNotNull(source, "source");
			if(this.source != null)
				UnsubscribeFromSourceChanged();
			this.source = source;
			// Subscribing only after the initial sync means events raised during that sync are not
			// handled.
			OnSourceChanged();
			SubscribeToSourceChanged();
		}
		protected virtual void OnSourceChanged() {
			UpdateSourceProperties();
			UpdateOwnProperties();
		}
		void OnSourcePropertyChanged(object sender, BaseOptionChangedEventArgs e) {
			if(updateLocker.IsLocked)
				return;
			UpdateOwnProperties();
		}
		#endregion
	}
}
