using UnityEngine;

/// <summary>
/// A tap on a piece of furniture, while no piece is being edited, selects it for editing: it becomes
/// PresentObject, outlined, with a FurnitureControl to turn and move it.
/// </summary>
public class MouseDownEvent : MonoBehaviour
{
    private DataClass _dataClass;

    void OnMouseDown()
    {
        _dataClass = DataClass.Initialize();
        if (_dataClass.PresentObject == null)
        {
            _dataClass.isEditorFurniture = true;
            _dataClass.IsChangeFurn = true;
            _dataClass.PresentObject = this.gameObject;
            GetComponent<Renderer>().material.SetColor("_OutlineColor", new Color(241, 255, 0, 1));
            if (GetComponent<FurnitureControl>() == null)
            {
                this.gameObject.AddComponent<FurnitureControl>();
            }
        }
    }
}
