using System;
using System.CodeDom.Compiler;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Threading;
using System.Windows.Ink;
namespace ValdeFen
{
	/// <summary>
	/// Undoable addition or removal of text boxes on a canvas. An erase-all step can be chained to
	/// neighbouring erase-all steps.
	/// </summary>
	internal class TextBoxAddOrRemovedCI : CommandItem
	{
		private FrameworkElement _newer;
		private FrameworkElement _older;
		private int _editingOperationCount;
		private UIElementCollection _col;
		private bool _eraseAll;
		public TextBoxAddOrRemovedCI(CommandStack commandStack, UIElementCollection col, bool eraseAll, FrameworkElement newer, FrameworkElement older, int editingOperationCount) : base(commandStack)
		{
			_eraseAll = eraseAll;
			_newer = newer;
			_older = older;
			_col = col;
			_editingOperationCount = editingOperationCount;
		}
		public override void Undo()
		{
			// Restore the older element before removing the newer one, so a replacement never
			// leaves both or neither on the canvas.
			if (_older != null)
			{
				_col.Add(_older);
			}
			if (_newer != null)
			{
				_col.Remove(_newer);
			}
			// Part of an erase-all: keep undoing while the next item is also erase-all (text or
			// strokes), so one undo reverts the whole erase.
			if (_eraseAll && 0 < CommandStack.Instance._undoStack.Count)
			{
				CommandItem commandItem = CommandStack.Instance._undoStack.Peek();
				if (commandItem is TextBoxAddOrRemovedCI)
				{
					if (((TextBoxAddOrRemovedCI)commandItem)._eraseAll)
					{
						CommandStack.Instance.Undo();
					}
				}
				else if (commandItem is StrokesAddedOrRemovedCI && ((StrokesAddedOrRemovedCI)commandItem)._eraseAll)
				{
					CommandStack.Instance.Undo();
				}
			}
		}
		public override void Redo()
		{
			if (_newer != null)
			{
				_col.Add(_newer);
			}
			if (_older != null)
			{
				_col.Remove(_older);
			}
			// Mirrors the chained undo by redoing the next item too, while it is also erase-all.
			if (_eraseAll && 0 < CommandStack.Instance._redoStack.Count)
			{
				CommandItem commandItem = CommandStack.Instance._redoStack.Peek();
				if ((commandItem is TextBoxAddOrRemovedCI && ((TextBoxAddOrRemovedCI)commandItem)._eraseAll)
					|| (commandItem is StrokesAddedOrRemovedCI && ((StrokesAddedOrRemovedCI)commandItem)._eraseAll))
				{
					CommandStack.Instance.Redo();
				}
			}
		}
		public override bool Merge(CommandItem newitem)
		{
			return false;
		}
	}
}
