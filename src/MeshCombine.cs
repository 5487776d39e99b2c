/*
 * Holds bookkeeping for mesh combining. CombineMeshData groups source MeshFilter/MeshRenderer
 * pairs under a root. The root gets its own MeshFilter and MeshRenderer, which take the first
 * renderer's shared materials and lightmap index. DataMesh pairs a mesh filter with a Vector4
 * array and the transform it was originally parented to.
 */
using System.Collections.Generic;
using Seltalio.Common.Extensions;
using UnityEngine;
using System;
using Object = UnityEngine.Object;



public class CombineMeshData
{
    public CombineMeshData(MeshFilter meshFilter, MeshRenderer meshRenderer, Transform combineRoot)
    {
        this.combineRoot = combineRoot;
        meshFilters.Add(meshFilter);
        meshRenderers.Add(meshRenderer);

        combinedMeshFilter = combineRoot.AddComponent<MeshFilter>();
        combinedMeshRenderer = combineRoot.AddComponent<MeshRenderer>();

        // Only the first renderer's materials and lightmap index reach the combined renderer;
        // AddComponents only appends to the lists and changes neither.
        combinedMeshRenderer.materials = meshRenderer.sharedMaterials;
        combinedMeshRenderer.lightmapIndex = meshRenderer.lightmapIndex;
    }

    public Transform combineRoot;
    public MeshFilter combinedMeshFilter;
    public MeshRenderer combinedMeshRenderer;
    public List<MeshFilter> meshFilters = new List<MeshFilter>();
    public List<MeshRenderer> meshRenderers = new List<MeshRenderer>();

    public void AddComponents(MeshFilter meshFilter, MeshRenderer meshRenderer)
    {
        meshFilters.Add(meshFilter);
        meshRenderers.Add(meshRenderer);
    }

}

[Serializable]
public class DataMesh
{
    public MeshFilter meshFilter;
    public Vector4[] data;
    public Transform originalParent;
    
    public DataMesh(MeshFilter meshFilter, Vector4[] data, Transform originalParent)
    {
        this.meshFilter = meshFilter;
        this.data = data;
        this.originalParent = originalParent;
    }
}
