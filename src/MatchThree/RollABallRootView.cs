/*
 * Shows the root's hint and move counts as text, each written with ToString into its Text field
 * through BindProperty. RollABallBoardController raises nMoves on each move and lowers it on each
 * undo.
 */
using UnityEngine;
using UnityEngine.UI;
using uFrame.MVVM;
using uFrame.MVVM.Bindings;
using MatchThree;

namespace MatchThree
{
    /// <summary>
    /// The play screen's counters: hints left and moves made.
    /// </summary>
    public class RollABallRootView : RollABallRootViewBase
    {
        public Text TxtHints;
        public Text TxtMoves;

        public override void Bind()
        {
            base.Bind();
            this.BindProperty(RollABallRoot.nHintsProperty, nHints => { TxtHints.text = nHints.ToString(); }, true);
            this.BindProperty(RollABallRoot.nMovesProperty, nMoves => { TxtMoves.text = nMoves.ToString(); }, true);
        }
    }
}
