/*
 * Contract for the controller behind a collection editor. It adds, inserts, moves and removes
 * entries by index and lists the editor items as IMultiModel. It also exposes an editor
 * transaction, and edits end with Commit or RollBack.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using DevExpress.Utils;
using DevExpress.Xpf.Core;
using DevExpress.Diagram.Core;
using DevExpress.Diagram.Core.Native;
namespace DevExpress.Xpf.Diagram.Native {
	public interface ICollectionEditorController {
		void Add(object item);
		void Move(int firstIndex, bool moveDown);
		void RemoveAt(int index);
		IEnumerable<IMultiModel> GetCollectionEditorItems();
		void DoWithEditorItems(Action<int> action, Predicate<IMultiModel> predicate, bool doInReverseOrder = true, bool breakOnFirstItemFound = false);
		void Commit();
		void RollBack();
		void InitializeModel();
		ITransaction GetEditorTransaction();
		int GeNextEditorItemIndex(int firstIndex, bool getHigherIndex);
		IDiagramItem GetCollectionOwner();
		void Insert(int index, object item);
	}
}
