/*
 * Click handler that performs one debug action on a NormalDebug, its model or the loaded scene,
 * chosen by functionType set in the inspector.
 */
using UnityEngine;
public class NormalDebugButton : MonoBehaviour {

	public GameObject model;
	//button
	public NormalDebugButton.ENormalShaderFunctionType functionType;
	public NormalDebug normalShaderDebug;
	
	void OnClick()
	{
		switch (functionType)
		{
		case NormalDebugButton.ENormalShaderFunctionType.CHANGE_SHADER:
			normalShaderDebug.ChangeAllShader();
			break;
		case NormalDebugButton.ENormalShaderFunctionType.ADD_LIGHT:
			// Light steps by 0.1 per click, shininess by 0.01.
			normalShaderDebug.ChangeLightIntensity(0.1f);
			break;
		case NormalDebugButton.ENormalShaderFunctionType.MINUS_LIGHT:
			normalShaderDebug.ChangeLightIntensity(-0.1f);
			break;
		case NormalDebugButton.ENormalShaderFunctionType.MINUS_SHINING:
			normalShaderDebug.ChangeShiningValue(-0.01f);
			break;
		case NormalDebugButton.ENormalShaderFunctionType.ADD_SHINING:
			normalShaderDebug.ChangeShiningValue(0.01f);
			break;
		case NormalDebugButton.ENormalShaderFunctionType.STOP_ROTATE:
			// Toggles the model's RotateScript on and off.
			model.GetComponent<RotateScript>().enabled = !model.GetComponent<RotateScript>().enabled;
			break;
		case NormalDebugButton.ENormalShaderFunctionType.START_LEVEL:
			Application.LoadLevel("NormalTest");
			break;
		case NormalDebugButton.ENormalShaderFunctionType.START_LEVEL_NEW:
			// The stage selection is set before the scene loads.
			GameApp.GetInstance().GetUserState().SetSelectedStageIndex(4);
			GameApp.GetInstance().GetUserState().SetSelectedSubStageIndex(0);
			Application.LoadLevel("NormalTest02");
			break;
		}
	}
	/// <summary>
	/// Actions a button can perform; each value has one case in OnClick.
	/// </summary>
	public enum ENormalShaderFunctionType
	{
		CHANGE_SHADER,
		ADD_LIGHT,
		MINUS_LIGHT,
		ADD_SHINING,
		MINUS_SHINING,
		STOP_ROTATE,
		START_LEVEL,
		START_LEVEL_NEW
		
		
	}
}
