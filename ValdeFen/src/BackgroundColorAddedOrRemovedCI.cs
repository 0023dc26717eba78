using System;
using System.CodeDom.Compiler;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Media;
using System.Windows.Media.Effects;
using System.Windows.Markup;
using System.Windows.Threading;

namespace ValdeFen
{
    /// <summary>
    /// Undoable change of the bound canvas background, holding the colours from before and after
    /// the change.
    /// </summary>
    internal class BackgroundColorAddedOrRemovedCI : CommandItem
    {
        public InkCanvasEditingMode _editingMode;
        public DrawBackgroundColor _newColor;
        public DrawBackgroundColor _oldColor;
        private int _editingOperationCount;

        public BackgroundColorAddedOrRemovedCI(CommandStack commandStack, InkCanvasEditingMode editingMode, DrawBackgroundColor newColor, DrawBackgroundColor oldColor, int editingOperationCount)
            : base(commandStack)
        {
            _editingMode = editingMode;
            _newColor = newColor;
            _oldColor = oldColor;
            _editingOperationCount = editingOperationCount;
        }

        //Undo command from command stack
        public override void Undo()
        {
            try
            {
                // With no bound canvas, undo does nothing. A null colour is swallowed, and the
                // background stays as it was.
                if (_commandStack.bindedMainCanvas != null)
                {
                    Color backgroundColor = int2color(_oldColor.getBackgroundColor());
                    this._commandStack.bindedMainCanvas.Background = new SolidColorBrush(backgroundColor);
                }
            }
            catch (NullReferenceException)
            {
            }
        }


        /// <summary>
        /// Unpacks ARGB from bits 24-31, 16-23, 8-15 and 0-7; e.g. 0x80FF0000 gives A=128, R=255,
        /// G=0, B=0.
        /// </summary>
        private static Color int2color(int ci)
        {
            Color c = new Color();
            c.A = (byte)((ci & 0xff000000) >> 24);
            c.R = (byte)((ci & 0xff0000) >> 16);
            c.G = (byte)((ci & 0xff00) >> 8);
            c.B = (byte)(ci & 0xff);
            return c;
        }

        //Redo command from command stack
        public override void Redo()
        {
            try
            {
                if (_commandStack.bindedMainCanvas != null)
                {
                    Color backgroundColor = int2color(_newColor.getBackgroundColor());
                    this._commandStack.bindedMainCanvas.Background = new SolidColorBrush(backgroundColor);
                }
            }
            catch (NullReferenceException)
            {
            }
        }

        /// <summary>
        /// Consecutive changes in Select or Ink mode with the same operation count collapse into
        /// one item. It keeps this item's old colour and takes the newer item's new colour. A
        /// single undo then restores the colour from before the run.
        /// </summary>
        public override bool Merge(CommandItem newitem)
        {
            if (newitem is BackgroundColorAddedOrRemovedCI)
            {
                BackgroundColorAddedOrRemovedCI item = (BackgroundColorAddedOrRemovedCI)newitem;
                if (item._editingMode != this._editingMode)
                {
                    return false;
                }

                if (item._editingOperationCount != this._editingOperationCount)
                {
                    return false;
                }

                if (this._editingMode == InkCanvasEditingMode.Select || this._editingMode == InkCanvasEditingMode.Ink)
                {
                    this._newColor = item._newColor;
                }
                else
                {
                    return false;
                }
                return true;
            }
            return false;
        }

    }
}
