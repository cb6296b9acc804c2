/*
 * Reacts to a click on this object unless the pointer is inside one of four screen rectangles in
 * DataClass. It then sets DataClass.IsChangeAPhotoFrame, stores this object in PresentHuaBan,
 * closes an open picture menu through ButtonEvent, and on a left press moves and turns the Capsule
 * object to this object's child named pos over one second.
 */
using UnityEngine;

public class CloserView : MonoBehaviour {
    DataClass _dataClass;

    bool IsContains = true;

    private void OnMouseDown()
    {
        _dataClass = DataClass.Initialize();

        Debug.Log(_dataClass.IsMenuOpen);
        // Flips y so the point is measured from the top of the screen, matching the rectangles it
        // is tested against.
        Vector2 vector2 = new Vector2(Input.mousePosition.x, Screen.height - Input.mousePosition.y);

        if (!_dataClass.rects[0].Contains(vector2) && !_dataClass.rects[1].Contains(vector2) && !_dataClass.rects[2].Contains(vector2) && !_dataClass.rects[3].Contains(vector2)) {

            IsContains = true;
        } else {

            IsContains = false;
        }

        if (IsContains) {


            _dataClass.IsChangeAPhotoFrame = true;
            _dataClass.PresentHuaBan = this.gameObject;
            Debug.Log(_dataClass.PresentHuaBan.name);

            if (_dataClass.IsMenuOpen)
            {
                _dataClass.IsMenuOpen = false;
                GameObject.Find("Canvas").GetComponent<ButtonEvent>().PicMenuOpen();
            }

            if (Input.GetMouseButtonDown(0))
            {
                foreach (Transform child in this.gameObject.transform)
                {
                    if (child.gameObject.name.Equals("pos"))
                    {
                        GameObject go = GameObject.Find("Capsule");
                        iTween.MoveTo(go, child.position, 1);
                        iTween.RotateTo(go, child.eulerAngles, 1);
                    }
                }
            }
        }
    }
}
