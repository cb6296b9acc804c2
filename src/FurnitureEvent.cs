using UnityEngine;
using System.Collections;
using LitJson;
using System.Collections.Generic;

/******************************************************************/
/*
 * 文件描述：	使物体转换材质、摆放位置
 */
/******************************************************************/
public class FurnitureEvent : MonoBehaviour
{

	public static GameObject g;

	private DataClass _dataClass;

	private GameObject jiaju;
	/// <summary>
	/// 家具加载
	/// </summary>
	/// <param name="name">Name.</param>
	public void FurnitureLoad(string name)
	{

		// Sets the edit flags before loading so the rest of the scene treats furniture as being
		// changed.
		_dataClass = DataClass.Initialize ();
		_dataClass.IsChangeFurn = true;
		_dataClass.isEditorFurniture = true;

		// A bundle already cached in DataClass.Furniture is reused instead of downloaded again.
		if (!_dataClass.Furniture.ContainsKey (name)) {
			Debug.Log (1);
			//启动加载协程
			StartCoroutine (LoadData (name));
		} else {
			Debug.Log (2);
			InstDicWithin (_dataClass.Furniture [name]);
		}
	}
	/// <summary>
	/// 家具加载
	/// </summary>
	/// <returns>The data.</returns>
	/// <param name="name">Name.</param>
	IEnumerator LoadData (string name)
	{
		Debug.Log (UrlPath.FurnitureUrl + "/" + name + ".assetbundle");
		var www = new WWW (UrlPath.FurnitureUrl + "/" + name + ".assetbundle");
		yield return www;
		if (www.error == null) {
			Debug.Log ("加载家具成功！");
			// The main asset is cached under its name before instancing, so a later load of the
			// same name skips the download.
			_dataClass.AddFurniture (name, www.assetBundle.mainAsset);
			InstDicWithin (www.assetBundle.mainAsset);
			www.assetBundle.Unload (false);
		} else {
			Debug.Log ("加载家具出错");
		}
		//通过将不用的变量为null，再清除垃圾值，从而达到优化内存
		ToolFile.GarbageCollection (); }
	/// <summary>
	/// 家具实例化步骤2
	/// </summary>
	/// <param name="gameO">Game o.</param>
	void InstDicWithin (object gameO)
	{
		// Every piece, the first or a cached one, is placed near FigurePos.
		GameObject g = GameObject.Find ("FigurePos");
		jiaju = GameObject.Find("TemporaryFurniture");
		//实例化出来的物体添加在DataClass的存储数据中-
		_dataClass.PresentObject = null;
		GameObject GO = gameO as GameObject;
		// Components and the selection shader are added to the prefab itself once, so every later
		// instance inherits them.
		if (GO.GetComponent<FurnitureControl>() == null)
		{   
			GO.transform.position = g.transform.position;
			//组件关联
	        Debug.Log("__________________");
			GO.GetComponent<Renderer>().sharedMaterial.shader= Resources.Load("SelectObject",typeof(Shader)) as Shader;
			GO.AddComponent<FurnitureControl> ();
			GO.AddComponent<BoxCollider>();
			GO.AddComponent<MouseDownEvent>();
		} 
		GO.transform.position = RandomNum(GO,g);
		// PresentObject becomes the new copy, which the rotation handler turns while the mouse is
		// held.
		_dataClass.PresentObject = Instantiate(GO);
		_dataClass.PresentObject.GetComponent<Renderer>().material.SetColor("_OutlineColor", new Color(241, 255, 0, 1));
		_dataClass.PresentObject.transform.parent = jiaju.transform;
	}

	/// <summary>
	/// 随机出现地点
	/// </summary>
	/// <returns>The num.</returns>
	/// <param name="g">家具</param>
	/// <param name="go">参考位置</param>
	Vector3 RandomNum(GameObject g,GameObject go,int tries = 0)
	{
		Vector3 bj = go.transform.position;
		// Picks a point within one unit of the reference on x and z, with y forced to 0; e.g. a
		// reference at (2,5,3) gives x in 1..3, z in 2..4.
		g.transform.position = new Vector3(Random.Range(bj.x-1,bj.x+1),0,Random.Range(bj.z-1,bj.z+1));
		//判断中心位置是否有其他物体
		Collider[] cl = Physics.OverlapSphere(g.transform.position,g.GetComponent<Renderer>().bounds.size.x);
		// Three or more colliders inside a sphere as wide as the furniture counts as crowded, so a
		// new point is drawn by recursion, up to 100 times; then the last point stands.
		if(cl.Length >= 3 && tries < 100)
		{
			RandomNum(g,go,tries + 1);
		}
		return g.transform.position;
	}
}
