/*
 * Keeps one MeshManager for nameko drawing; getInstance returns null until initialize runs, and
 * each initialize replaces the instance with a fresh one at the given z.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// なめこ描画用の MeshManager (シングルトン)
/// </summary>
public class NamekoMeshManager : MeshManager {

	private static NamekoMeshManager instance = null;

	private NamekoMeshManager(float z) : base(z){
	}

	public new static void initialize(Shader shader, List<InitParam> paramList, float z){
		instance = new NamekoMeshManager(z);
		((MeshManager)instance).initialize(shader, paramList, z);
	}

	public static NamekoMeshManager getInstance(){
		return instance;
	}
}
