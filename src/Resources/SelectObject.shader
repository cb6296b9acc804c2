// Placeholder for the outline shader furniture gets while it is edited.
Shader "SelectObject"
{
    Properties
    {
        _MainTex ("Texture", 2D) = "white" {}
        _OutlineColor ("Outline Color", Color) = (1, 1, 0, 1)
    }
    SubShader
    {
        Pass { }
    }
}
