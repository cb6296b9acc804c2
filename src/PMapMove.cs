/*
 * Pans the object this component is on by mouse or touch drag. This runs only while a model is set
 * and the DataClass furniture flags are off. Panning stops in any direction that would push the
 * model's screen position past that screen edge. Pan speed comes from the pointer distance covered
 * since the last 0.03 s reset.
 */
using UnityEngine;

public class PMapMove : MonoBehaviour
{  
    private Vector2 start;
    private Vector2 move;
    private float t = 0;
    private float m = 0;
    DataClass _dataClass;
    private Vector3 modelPosition;

    void Start()
    {
        _dataClass = DataClass.Initialize();
    }
    void Update()
    {
        if (!_dataClass.isEditorFurniture)
        {
            if (_dataClass.Model != null && !_dataClass.isFurniture)
            {
                // These are the model's screen coordinates, with the origin at the bottom-left,
                // and they are used only for the edge checks below.
                modelPosition = Camera.main.WorldToScreenPoint(_dataClass.Model.transform.position);

                if (Input.GetMouseButtonDown(0))
                {
                    start = Input.mousePosition;
                }
                if (Input.GetMouseButton(0))
                {
                    move = Input.mousePosition;
                    t += Time.deltaTime;
                    m += Time.deltaTime;
                }
                if (Input.GetMouseButtonUp(0))
                {
                    // Setting start to the last position makes the difference zero, so panning
                    // stops on release.
                    start = move;
                    m = 0;
                }

                if (modelPosition.x < Screen.width && move.x > start.x)
                {
                    // Movement runs opposite to the drag and in local space. A 20 px drag right in
                    // a 0.016 s frame moves 0.16 units along -right, but only while the model is
                    // left of the right screen edge.
                    this.transform.Translate(-Vector3.right * Time.deltaTime * (move.x - start.x) * 0.5f);
                }
                if (modelPosition.x > 0 && move.x < start.x)
                {
                    this.transform.Translate(-Vector3.right * Time.deltaTime * (move.x - start.x) * 0.5f);
                }

                if (modelPosition.y < Screen.height && move.y > start.y)
                {
                    this.transform.Translate(-Vector3.up * Time.deltaTime * (move.y - start.y) * 0.5f);
                }
                if (modelPosition.y > 0 && move.y < start.y)
                {
                    this.transform.Translate(-Vector3.up * Time.deltaTime * (move.y - start.y) * 0.5f);
                }

                // Rebasing start every 0.03 s of holding makes the speed follow recent pointer
                // motion, so a finger held still stops the pan at the next rebase.
                if (Input.GetMouseButton(0) && t >= 0.03f)
                {
                    start = Input.mousePosition;
                    t = 0;
                }
            }
        }
    }
}
