/*
 * Holds a shared table of preset car colours, built once by the private constructor and reached
 * only through Instance().
 */
using UnityEngine;

public class CarColorData
{
	private static CarColorData instance = null;
	public Color[] defaultColors ;
	CarColorData()
	{
		defaultColors = new Color[5];
		defaultColors[0] = new Color(0.6226415f,0.6226415f,0.6226415f,1f);
		defaultColors[1] = new Color(0.132031f,0.1704688f,0.6509434f,1f);
		defaultColors[2] = new Color(1f,0.2f,0.2f,1f);
		defaultColors[3] = new Color(0.1415f,0.1415f,0.1415f,1f);
	}

	/// <summary>
	/// Creates the instance on the first call and returns that same object on every later call.
	/// </summary>
	public static CarColorData Instance()
	{
		if(instance == null)
		{
			instance = new CarColorData() ;
		}
		return instance ;
	}
}
