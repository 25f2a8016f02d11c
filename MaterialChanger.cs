/*
 * Plays a transition on a mesh. SetMaterialInfo swaps in a copy of the Materials/lineTest material
 * carrying the object's main texture, and each Update then scrolls its _InterlacePattern offset
 * with growing speed until maxY. At that point the original material returns, and the temporary
 * material and this script are destroyed. SetMaterialInfo must be called before Update runs with
 * oldMaterial set, because mRender is assigned only there.
 */
using UnityEngine;

public class MaterialChanger : MonoBehaviour {
	public Material oldMaterial;
	public Material newMaterial;
	
	private Renderer mRender;
	private float newY = 0;
	private float speed = 0;
	private float aSpeed = 0.5f;
	private float maxY = 2.0f;
	// Use this for initialization
	void Start () {
		if(mRender != null){
			mRender.material = oldMaterial;
		}
	}
	
	// Update is called once per frame
	void Update () {
	
		if(oldMaterial != null){
			mRender.material.SetTextureOffset("_InterlacePattern", new Vector2(0, newY));	
			if(newY<maxY){
				// Speed grows at a constant rate, so with aSpeed 0.5 the offset reaches maxY 2
				// after about sqrt(2*2/0.5), roughly 2.8 seconds.
				speed+= (aSpeed * Time.deltaTime);
				newY += speed * Time.deltaTime;
			}else{
				//转成新的贴图
				Material usedMaterial = mRender.material;
				mRender.material = newMaterial;
				Destroy(usedMaterial);
				if(oldMaterial != usedMaterial){
					Destroy(oldMaterial);
				}
				//销毁脚本
				Destroy(this);
			}
		}
	}
	
	//设置材质变化基本信息
	public void SetMaterialInfo(){
		mRender = gameObject.GetComponent<MeshRenderer>();
		if(mRender != null){
			newMaterial = mRender.material;
			oldMaterial = new Material(Resources.Load("Materials/lineTest") as Material);
		}
		if(mRender != null ){
			//把Texture移过去
			Texture old = newMaterial.GetTexture("_MainTex");
			mRender.material = oldMaterial;
			if(old != null){
				oldMaterial.SetTexture("_MainTex",old);
			}
		}
		//设置参数速度，根据物件定制
		if(gameObject.GetComponent<MaterialChangeInfo>()!=null){
			maxY = gameObject.GetComponent<MaterialChangeInfo>().maxY;
			aSpeed = gameObject.GetComponent<MaterialChangeInfo>().YAspeed;
		}
	}
	
	//全局直接调用
	public static void Change(GameObject obj,Material theNewMat){
		obj.GetComponent<MeshRenderer>().material = theNewMat;
	}
}
