/*
 * Declares five public handlers that each take one string, and every handler body is empty.
 */
using UnityEngine;

public class PublicInterface : MonoBehaviour
{
    public void TextureBase(string textureBaseData)
    {

    }

    public void PicBase(string picBaseData)
    {

    }

    public void ModelURL(string url)
    {

    }
    public void PhotoFrameBase(string photoFrameBaseData)
    {
      

    }


    public void JsonData(string jsonData)
    {

    }
}
