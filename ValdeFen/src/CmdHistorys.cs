namespace ValdeFen {
    using System;
    using System.Collections;
    using System.Linq;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Ink;
    using System.Windows.Markup;

    /// <summary>
    /// Stores old coordinates only for MOVE and RESIZE. STATUS serialises the target to XAML at
    /// construction time.
    /// </summary>
    internal class CmdHistoryItem {
        public enum CMDTYPE {
            CREATE,
            DELETE,
            MOVE,
            RESIZE,
            STATUS
        };

        private CMDTYPE mType;
        private object mTarget;
        private string mContentStatus;
        private object mCanvas;

        private double mPosX, mPosY;

        public CmdHistoryItem(object canvas, object target, CMDTYPE cmdtype, double oldx, double oldy) {
            mTarget = target;
            mType = cmdtype;
            mCanvas = canvas;

            if (cmdtype == CMDTYPE.MOVE) {
                mPosX = oldx;
                mPosY = oldy;
            }
            else if (cmdtype == CMDTYPE.RESIZE) {
                mPosX = oldx;
                mPosY = oldy;
            }

            if (cmdtype == CMDTYPE.STATUS) {
                mContentStatus = XamlWriter.Save(target);
            }
        }

        public void Undo() {
        }
        public void Redo() {
        }

    }

    internal class CmdHistorys {
        /// <summary>
        /// Index of the last applied item. -1 means there is nothing to undo.
        /// </summary>
        private int CmdListPos = -1;
        ArrayList CmdList = new ArrayList();

        public CmdHistorys() {

        }

        public void AddHistory(CmdHistoryItem.CMDTYPE type, object canvas, object item) {
            // Adding after an undo drops the redo tail. For example, with 5 items and position 2,
            // items 3 and 4 are removed.
            if (CmdListPos < CmdList.Count - 1) {
                CmdList.RemoveRange(CmdListPos + 1, CmdList.Count - 1 - CmdListPos);
            }
            // Non-positional overload. 0 is passed for both coordinates.
            CmdHistoryItem c = new CmdHistoryItem(canvas, item, type, 0, 0);
            CmdList.Add(c);
            CmdListPos = CmdList.Count - 1;
        }

        public void AddHistory(CmdHistoryItem.CMDTYPE type, object canvas, object item, double oldx, double oldy) {
            if (CmdListPos < CmdList.Count - 1) {
                CmdList.RemoveRange(CmdListPos + 1, CmdList.Count - 1 - CmdListPos);
            }
            CmdHistoryItem c = new CmdHistoryItem(canvas, item, type, oldx, oldy);
            CmdList.Add(c);
            CmdListPos = CmdList.Count - 1;
        }

        public void Undo() {
            if (0 == CmdList.Count) {
                return;
            }
            // Undo reverts the item at the position and then steps back one place.
            if (CmdListPos < 0) {
                return;
            }

            if (CmdListPos > CmdList.Count - 1) {
                CmdListPos = CmdList.Count - 1;
            }

            CmdHistoryItem item = (CmdHistoryItem)CmdList[CmdListPos];

            item.Undo();
            CmdListPos--;
        }

        public void Redo() {
            if (0 == CmdList.Count) {
                return;
            }
            // Redo replays the item after the position. At the last item, nothing happens.
            if (CmdListPos < -1) {
                CmdListPos = -1;
            }

            if (CmdListPos >= CmdList.Count - 1) {
                return;
            }
            CmdHistoryItem item = (CmdHistoryItem)CmdList[CmdListPos + 1];
            item.Redo();
            CmdListPos++;
        }


    }
}
