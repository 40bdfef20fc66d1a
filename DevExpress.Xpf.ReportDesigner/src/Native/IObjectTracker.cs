/*
 * Exposes a tracked object and an event raised when that object's properties change.
 */
using System;
using System.ComponentModel;

namespace DevExpress.Xpf.Reports.UserDesigner.Native {
    public interface IObjectTracker {
        event PropertyChangedEventHandler ObjectPropertyChanged;
        object Object { get; }
    }
}
