using UnityEngine;

namespace belvoZa {
    /// <summary>
    /// Trigger that asks the game controller to replace a cell on contact
    /// </summary>
    public class TriggerForCells : MonoBehaviour {
        private GameController gc;
        public ReplacePlace replacePlace;

        /// <summary>
        /// Needs a GameController on this object or a parent. Without one, gc stays null and both
        /// trigger callbacks throw.
        /// </summary>
        private void Start() {
            gc = GetComponentInParent<GameController>();
        }

        private void OnTriggerEnter2D(Collider2D other) {
            gc.replaceCell(replacePlace);
        }

        /// <summary>
        /// Runs every physics step while any collider overlaps, so replaceCell is called repeatedly
        /// for one contact.
        /// </summary>
        private void OnTriggerStay2D(Collider2D other) {
            gc.replaceCell(replacePlace);
        }

    }


    public enum ReplacePlace {
        Left, Right, Top, Bottom
    }

    public enum TypeOfMoving {
        None, Horizontal, Vertical
    }
}
