using System;
using System.Collections.ObjectModel;
using System.Windows.Controls;
using System.Windows;
using System.Windows.Media;
using System.Windows.Ink;
using System.Reflection;

namespace ValdeFen
{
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
        /// Only two EraseByPoint items from the same editing operation count merge. A piece erased
        /// again in the same operation is dropped from _added instead of being recorded in
        /// _removed. For example, erasing A into B,C and then B into D leaves _added = C,D and
        /// _removed = A.
        /// </summary>
        public override bool Merge(CommandItem newitem)
        {
            StrokesAddedOrRemovedCI strokesAddedOrRemovedItem = newitem as StrokesAddedOrRemovedCI;
            if (strokesAddedOrRemovedItem == null || strokesAddedOrRemovedItem._editingMode != _editingMode || strokesAddedOrRemovedItem._editingOperationCount != _editingOperationCount)
                return false;
            if (_editingMode != InkCanvasEditingMode.EraseByPoint)
                return false;
            if (strokesAddedOrRemovedItem._editingMode != InkCanvasEditingMode.EraseByPoint)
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
    /// Stores each element's InkCanvas Left/Top before and after the move. For example, with
    /// oldrect.Left 10 and newrect.Left 40, dx is 30, and an element at Left 100 is stored as 100
    /// and 130.
    /// </summary>
    class SelectionMovedOrResizedEleCI : CommandItem
    {
        private Collection<UIElement> _selections;
        private int _editingOperationCount = 0;
        private System.Collections.Generic.Dictionary<UIElement, Point> _newDict = new System.Collections.Generic.Dictionary<UIElement, Point>();
        private System.Collections.Generic.Dictionary<UIElement, Point> _oldDict = new System.Collections.Generic.Dictionary<UIElement, Point>();

        public SelectionMovedOrResizedEleCI(CommandStack commandStack, Collection<UIElement> selection, Rect newrect, Rect oldrect, int editingOperationCount)
            : base(commandStack)
        {
            _selections = selection;
            System.Collections.Generic.IEnumerator<UIElement> iter = (System.Collections.Generic.IEnumerator<UIElement>)selection.GetEnumerator();

            double dx = newrect.Left - oldrect.Left;
            double dy = newrect.Top - oldrect.Top;

            while (iter.MoveNext())
            {
                UIElement element = iter.Current;
                // UpdateLayout brings the arranged rect up to date before it is read.
                element.UpdateLayout();

                Rect fr = element.GetFinalRect();

                Rect endRect = new Rect(fr.Left + dx, fr.Top + dy, fr.Width, fr.Height);

                // An unset InkCanvas.Left or Top reads as NaN, and NaN + dx stays NaN.
                double oldx = (double)element.GetValue(InkCanvas.LeftProperty);
                double oldy = (double)element.GetValue(InkCanvas.TopProperty);

                // Dictionary.Add throws if the same element appears twice in the selection.
                _oldDict.Add(element, new Point(oldx, oldy));   // save rects of elements before move or resize

                oldx += dx;
                oldy += dy;

                _newDict.Add(element, new Point(oldx, oldy));   // save rects of elements after move or resize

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

                    element.InvalidateArrange();
                    element.InvalidateMeasure();
                    element.InvalidateVisual();
                }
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
