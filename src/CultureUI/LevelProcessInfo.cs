/*
 * Positions a progress-bar piece along X and switches on one of its four background children; the
 * child lookups happen once, on the first SetInfo call.
 */
using UnityEngine;

namespace CultureUI
{
    /// <summary>
    /// Progress-bar marker placed at posx that shows one of four background pieces chosen by pieceIndex.
    /// </summary>
    public class LevelProcessInfo : MonoBehaviour
    {
        private Transform Head;
        private Transform Last;
        private Transform Center;
        private Transform Process;
        private float PosX;
        private bool IsInit = false;
        void Init()
        {
            if (IsInit == false)
            {
                Head = transform.Find("headBG");
                Last = transform.Find("lastBG");
                Center = transform.Find("centerBG");
                Process = transform.Find("proBG");
                IsInit = true;
            }
        }
        public void SetInfo(int pieceIndex,float posx)
        {
            Init();
            PosX = posx;
            transform.localPosition = new Vector3(PosX, transform.localPosition.y, transform.localPosition.z);
            // The object is activated here, so a hidden or pooled piece shows itself when used.
            gameObject.SetActive(true);
            GetOBJ(pieceIndex);
        }
        void GetOBJ(int pieceIndex)
        {
            // Only switches a piece on: a piece shown by an earlier call stays on, and an index
            // outside 0 to 3 shows none.
            if (pieceIndex == 0)
            {
                Head.gameObject.SetActive(true);
            }
            else if(pieceIndex == 1)
            {
                Last.gameObject.SetActive(true);
            }
            else if (pieceIndex == 2)
            {
                Center.gameObject.SetActive(true);
            }
            else if (pieceIndex == 3)
            {
                Process.gameObject.SetActive(true);
            }
        }
    }
}
