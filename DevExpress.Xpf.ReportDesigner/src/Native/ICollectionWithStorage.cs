/*
 * Declares contracts for hierarchy view-source collections: toggling notifications and resetting,
 * locking to a count, and mapping containers to lists.
 */
using System;

namespace DevExpress.Xpf.Reports.UserDesigner.Native {
    interface ICollectionWithStorage {
        bool AllowNotifications { get; set; }
        void Reset();
    }
    /// <summary>
    /// Each exposed value has its own change event, so nodes can react when the root, template or
    /// selector is replaced.
    /// </summary>
    interface IHierarchyCollectionViewSourceNodeOwner {
        HierarchyCollectionViewSource Root { get; }
        event EventHandler RootChanged;
        System.Windows.DataTemplate ItemTemplate { get; }
        event EventHandler ItemTemplateChanged;
        System.Windows.Controls.DataTemplateSelector ItemTemplateSelector { get; }
        event EventHandler ItemTemplateSelectorChanged;
    }
    interface ILockableCollection {
        void Lock(int lockedCount);
        void Unlock();
    }
    interface IMappedContainer {
        ICollectionWithStorage Collection { get; }
        IMappedList MappedList { get; }
    }
}
