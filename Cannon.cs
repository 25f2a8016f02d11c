/*
 * A Vehicle that only adds a field to hold a shader.
 */
using UnityEngine;

public class Cannon : Vehicle
{
	protected Shader oldShader;
}
