using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows.Controls;
using System.Windows;
using System.Windows.Media;
using System.Windows.Ink;
using System.Reflection;
using PowerInkLib;

namespace ValdeFen
{
    /// <summary>
    /// The undo/redo history of the live canvas. Enqueue folds a new item into the newest one when
    /// Merge allows, else pushes it, and clears the redo stack. Undo and Redo take the item off its
    /// stack before running it, so an item can look at the next one (erase-all chains); while an
    /// item runs, IsUndoRedoing is set and the window records nothing.
    /// </summary>
    class CommandStack
    {
        public static CommandStack Instance;

        public PowerInkCanvas bindedMainCanvas;
        public System.Collections.Generic.Stack<CommandItem> _undoStack = new System.Collections.Generic.Stack<CommandItem>();
        public System.Collections.Generic.Stack<CommandItem> _redoStack = new System.Collections.Generic.Stack<CommandItem>();
        int _undoRedoDepth = 0;

        public CommandStack(PowerInkCanvas canvas)
        {
            bindedMainCanvas = canvas;
        }

        public StrokeCollection Strokes
        {
            get { return bindedMainCanvas.Strokes; }
        }

        public bool IsUndoRedoing
        {
            get { return 0 < _undoRedoDepth; }
        }

        public bool CanUndo
        {
            get { return 0 < _undoStack.Count; }
        }

        public bool CanRedo
        {
            get { return 0 < _redoStack.Count; }
        }

        public void Enqueue(CommandItem item)
        {
            if (item == null || IsUndoRedoing)
                return;
            if (0 < _undoStack.Count && _undoStack.Peek().Merge(item))
            {
                _redoStack.Clear();
                return;
            }
            _undoStack.Push(item);
            _redoStack.Clear();
        }

        public void Undo()
        {
            if (!CanUndo)
                return;
            CommandItem item = _undoStack.Pop();
            _redoStack.Push(item);
            _undoRedoDepth++;
            try { item.Undo(); }
            finally { _undoRedoDepth--; }
        }

        public void Redo()
        {
            if (!CanRedo)
                return;
            CommandItem item = _redoStack.Pop();
            _undoStack.Push(item);
            _undoRedoDepth++;
            try { item.Redo(); }
            finally { _undoRedoDepth--; }
        }

        /// <summary>Forgets the history, e.g. when another page is loaded into the canvas.</summary>
        public void Clear()
        {
            _undoStack.Clear();
            _redoStack.Clear();
        }
    }

    abstract class CommandItem{
        protected CommandStack _commandStack;
        
        public abstract void Undo();
        public abstract void Redo();
        /// <summary>
        /// Returns true when newitem has been folded into this item, so it need not be stored
        /// separately.
        /// </summary>
        public abstract bool Merge(CommandItem newitem);

        protected CommandItem(CommandStack commandStack)
        {
            _commandStack = commandStack;
        }
    }

    class StrokesAddedOrRemovedCI : CommandItem
    {
        internal InkCanvasEditingMode _editingMode;
        internal bool _eraseAll;
        internal StrokeCollection _added;
        internal StrokeCollection _removed;
        private int _editingOperationCount = 0;

        public StrokesAddedOrRemovedCI(CommandStack commandStack, InkCanvasEditingMode editingMode, StrokeCollection added, StrokeCollection removed, int editingOperationCount)
            : base(commandStack)
        {
            _editingMode = editingMode;
            _added = added;
            _removed = removed;
            _editingOperationCount = editingOperationCount;
        }
        public override void Undo()
        {
            try
            {
                // Strokes are removed by content match rather than by reference, because Redo puts
                // clones on the canvas, not the _added instances.
                for (int i = 0; i < _added.Count; i++)
                {
                    try { remove_smart(_commandStack.Strokes, _added[i]); }
                    catch (Exception ex) { }
                }
                _commandStack.Strokes.Add(_removed);
            }
            catch (Exception ex) { }
        }
        /// <summary>
        /// Removes only the first stroke with the same point count, the same first and last points,
        /// and the same colour, width and height. Strokes with no points never match.
        /// </summary>
        private void remove_smart(StrokeCollection scol, Stroke strk)
        {
            for (int i = 0; i < scol.Count; i++)
            {
                if (0 < scol[i].StylusPoints.Count && scol[i].StylusPoints.Count == strk.StylusPoints.Count)
                {
                    int last = scol[i].StylusPoints.Count - 1;
                    if (scol[i].StylusPoints[0].X == strk.StylusPoints[0].X)
                    {
                        if (scol[i].StylusPoints[0].Y == strk.StylusPoints[0].Y)
                        {
                            if (scol[i].StylusPoints[last].X == strk.StylusPoints[last].X)
                            {
                                if (scol[i].StylusPoints[last].Y == strk.StylusPoints[last].Y)
                                {
                                    if (scol[i].DrawingAttributes.Color == strk.DrawingAttributes.Color)
                                    {
                                        if (scol[i].DrawingAttributes.Width == strk.DrawingAttributes.Width)
                                        {
                                            if (scol[i].DrawingAttributes.Height == strk.DrawingAttributes.Height)
                                            {
                                                scol.RemoveAt(i--);
                                                return;
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
        }

        public override void Redo()
        {
            try
            {
                // StrokeCollection.Clone copies deeply, so the canvas never shares stroke objects
                // with _added.
                _commandStack.Strokes.Add(_added.Clone());
                for (int i = 0; i < _removed.Count; i++)
                {
                    remove_smart(_commandStack.Strokes, _removed[i]);
                }
            }
            catch (Exception ex) { }
        }


        /// <summary>
        /// Only two items of the same mode and editing operation count merge: two EraseByPoint
        /// items, or an item that only exchanges strokes this one added (a shape brush's shape for
        /// the stroke drawn). A piece erased again in the same operation is dropped from _added
        /// instead of being recorded in _removed. For example, erasing A into B,C and then B into
        /// D leaves _added = C,D and _removed = A.
        /// </summary>
        public override bool Merge(CommandItem newitem)
        {
            StrokesAddedOrRemovedCI strokesAddedOrRemovedItem = newitem as StrokesAddedOrRemovedCI;
            if (strokesAddedOrRemovedItem == null || strokesAddedOrRemovedItem._editingMode != _editingMode || strokesAddedOrRemovedItem._editingOperationCount != _editingOperationCount)
                return false;
            bool exchangesAdded = 0 < strokesAddedOrRemovedItem._removed.Count
                && strokesAddedOrRemovedItem._removed.All(s => _added.Contains(s));
            if (_editingMode != InkCanvasEditingMode.EraseByPoint && !exchangesAdded)
                return false;
            if (strokesAddedOrRemovedItem._editingMode != InkCanvasEditingMode.EraseByPoint && !exchangesAdded)
                return false;

            foreach (Stroke addedStroke in strokesAddedOrRemovedItem._removed)
            {
                // Contains compares references. The removal itself then matches by content.
                if (this._added.Contains(addedStroke))
                {
                    remove_smart(_added, addedStroke);
                }
                else
                {
                    try
                    {
                        _removed.Add(addedStroke);
                    }
                    catch (Exception ex) { }
                }
            }

            _added.Add(strokesAddedOrRemovedItem._added);
            return true;
        }
    }

    /// <summary>
    /// Stores each element's InkCanvas Left/Top and size before and after the move or resize. For
    /// example, with oldrect.Left 10 and newrect.Left 40 (same width), dx is 30, and an element at
    /// Left 100 is stored as 100 and 130; a resize scales place and size by the rects' ratio.
    /// </summary>
    class SelectionMovedOrResizedEleCI : CommandItem
    {
        private Collection<UIElement> _selections;
        private int _editingOperationCount = 0;
        private System.Collections.Generic.Dictionary<UIElement, Point> _newDict = new System.Collections.Generic.Dictionary<UIElement, Point>();
        private System.Collections.Generic.Dictionary<UIElement, Point> _oldDict = new System.Collections.Generic.Dictionary<UIElement, Point>();
        private System.Collections.Generic.Dictionary<UIElement, Size> _newSize = new System.Collections.Generic.Dictionary<UIElement, Size>();
        private System.Collections.Generic.Dictionary<UIElement, Size> _oldSize = new System.Collections.Generic.Dictionary<UIElement, Size>();

        public SelectionMovedOrResizedEleCI(CommandStack commandStack, Collection<UIElement> selection, Rect newrect, Rect oldrect, int editingOperationCount)
            : base(commandStack)
        {
            _selections = selection;
            System.Collections.Generic.IEnumerator<UIElement> iter = (System.Collections.Generic.IEnumerator<UIElement>)selection.GetEnumerator();

            double dx = newrect.Left - oldrect.Left;
            double dy = newrect.Top - oldrect.Top;
            double sx = oldrect.Width > 0 ? newrect.Width / oldrect.Width : 1.0;
            double sy = oldrect.Height > 0 ? newrect.Height / oldrect.Height : 1.0;

            while (iter.MoveNext())
            {
                UIElement element = iter.Current;
                // UpdateLayout brings the arranged rect up to date before it is read.
                element.UpdateLayout();

                Rect fr = element.GetFinalRect();

                Rect endRect = new Rect(fr.Left + dx, fr.Top + dy, fr.Width, fr.Height);

                // An unset InkCanvas.Left or Top reads as NaN, so the arranged position is used instead.
                double oldx = (double)element.GetValue(InkCanvas.LeftProperty);
                double oldy = (double)element.GetValue(InkCanvas.TopProperty);
                if (double.IsNaN(oldx)) oldx = fr.Left;
                if (double.IsNaN(oldy)) oldy = fr.Top;

                // Dictionary.Add throws if the same element appears twice in the selection.
                _oldDict.Add(element, new Point(oldx, oldy));   // save rects of elements before move or resize

                oldx = newrect.Left + (oldx - oldrect.Left) * sx;
                oldy = newrect.Top + (oldy - oldrect.Top) * sy;

                _newDict.Add(element, new Point(oldx, oldy));   // save rects of elements after move or resize

                FrameworkElement fe = element as FrameworkElement;
                if (fe != null)
                {
                    Size size = new Size(double.IsNaN(fe.Width) ? fe.ActualWidth : fe.Width, double.IsNaN(fe.Height) ? fe.ActualHeight : fe.Height);
                    _oldSize.Add(element, size);
                    _newSize.Add(element, new Size(size.Width * sx, size.Height * sy));
                }

                element.InvalidateArrange();
                element.InvalidateMeasure();
                element.InvalidateVisual();

            }
            _editingOperationCount = editingOperationCount;

        }
        public override void Undo()
        {
            System.Collections.Generic.IEnumerator<UIElement> iter = (System.Collections.Generic.IEnumerator<UIElement>)this._selections.GetEnumerator();
            while (iter.MoveNext())
            {
                UIElement element = iter.Current;
                // Elements without a saved entry are left where they are.
                if (0 < _oldDict.Count && _oldDict.ContainsKey(element))
                {
                    element.SetValue(InkCanvas.LeftProperty, _oldDict[element].X);
                    element.SetValue(InkCanvas.TopProperty, _oldDict[element].Y);
                    SetSize(element, _oldSize);

                    element.InvalidateArrange();
                    element.InvalidateMeasure();
                    element.InvalidateVisual();
                }
            }
        }

        private static void SetSize(UIElement element, System.Collections.Generic.Dictionary<UIElement, Size> sizes)
        {
            FrameworkElement fe = element as FrameworkElement;
            if (fe != null && sizes.ContainsKey(element))
            {
                fe.Width = sizes[element].Width;
                fe.Height = sizes[element].Height;
            }
        }

        private void swapDict(ref UIElement ele, ref System.Collections.Generic.Dictionary<UIElement, Rect> _newDict, ref System.Collections.Generic.Dictionary<UIElement, Rect> _oldDict)
        {
            Rect r = _newDict[ele];
            Rect s = _oldDict[ele];
            _newDict[ele] = s;
            _oldDict[ele] = r;
        }


        public override void Redo()
        {
            System.Collections.Generic.IEnumerator<UIElement> iter = (System.Collections.Generic.IEnumerator<UIElement>)this._selections.GetEnumerator();
            while (iter.MoveNext())
            {
                UIElement element = iter.Current;
                if (0 < _newDict.Count && _newDict.ContainsKey(element))
                {
                    element.SetValue(InkCanvas.LeftProperty, _newDict[element].X);
                    element.SetValue(InkCanvas.TopProperty, _newDict[element].Y);
                    SetSize(element, _newSize);

                    element.InvalidateArrange();
                    element.InvalidateMeasure();
                    element.InvalidateVisual();
                }
            }
        }

        public override bool Merge(CommandItem newitem)
        {
            // Move and resize items never merge.
            return false;
        }
    }

    public static class ExtMethods
    {
        public static Rect GetFinalRect(this UIElement uiElement)
        {
            // Reads UIElement's non-public _finalRect field through reflection, so it depends on
            // that private field name.
            FieldInfo fieldInfo = typeof(UIElement).GetField("_finalRect", BindingFlags.Instance |
                                                             BindingFlags.NonPublic | BindingFlags.GetField |
                                                             BindingFlags.IgnoreCase | BindingFlags.FlattenHierarchy);

            Rect finalRect = (Rect)fieldInfo.GetValue(uiElement
                                                      );
            return finalRect;
        }
        public static void SetFinalRect(this UIElement uiElement, Rect setRect)
        {
            // Sets the rect by arranging the element into it, not by writing the field.
            uiElement.Arrange(setRect);
        }
    }
}
