using UnityEngine;
using System.Collections.Generic;

[RequireComponent(typeof(MeshFilter))]   //Make sure this mesh has MeshFilter
[RequireComponent(typeof(MeshRenderer))] //Make sure this mesh has MeshRenderer

public class MeshCombiner : MonoBehaviour
{
    private Mesh mesh; //The mesh!
    private int i; //Index of the triangle it is currently showing
    List<int> tris;

    /// <summary>
    /// Renames every descendant that has a MeshRenderer to its shared material's name. Each one
    /// needs a shared material.
    /// </summary>
    public void DivideMaterials(GameObject mainParent, Transform mc)
    {
        GetMeshRendr(mainParent.transform, mc);
    }

    void GetMeshRendr(Transform parent, Transform mcc)
    {

        // This loop's i shadows the triangle index field. Children are renamed after their own
        // subtrees.
        for (int i = 0; i < parent.transform.childCount; i++)
        {

            GetMeshRendr(parent.transform.GetChild(i), mcc);

            if (parent.GetChild(i).GetComponent<MeshRenderer>())
            {

                parent.transform.GetChild(i).transform.name = parent.transform.GetChild(i).GetComponent<MeshRenderer>().sharedMaterial.name;
            }

        }

    }

    /// <summary>
    /// Draws the triangle starting at i. i must be a multiple of 3 with i + 2 inside the array. The
    /// offset ignores rotation and scale.
    /// </summary>
    void OnDrawGizmos()
    {

        Gizmos.color = Color.black;

        //Get the mesh
        mesh = GetComponent<MeshFilter>().sharedMesh;

        //Draw the triangle
        Gizmos.DrawLine(mesh.vertices[mesh.triangles[i]] + transform.position, mesh.vertices[mesh.triangles[i + 1]] + transform.position);
        Gizmos.DrawLine(mesh.vertices[mesh.triangles[i + 1]] + transform.position, mesh.vertices[mesh.triangles[i + 2]] + transform.position);
        Gizmos.DrawLine(mesh.vertices[mesh.triangles[i + 2]] + transform.position, mesh.vertices[mesh.triangles[i]] + transform.position);

    }

    /// <summary>
    /// Wraps to the start, e.g. 12 indices: i = 9 steps to 12, which exceeds 11, so i becomes 0.
    /// </summary>
    public void NextTri()
    {
        i = i + 3;

        if (i > mesh.triangles.Length - 1)
        {
            i = 0; //Restart
        }
    }

    /// <summary>
    /// Stops at 0 rather than wrapping.
    /// </summary>
    public void PrevTri()
    {
        i = i - 3;
        if (i < 0)
        {
            i = 0;
        }
    }

    // This function deletes the triangle that is being displayed on the Scene
    public void DeleteTri()
    {
        // mesh is assigned only in OnDrawGizmos and is the shared mesh. Edits reach every user of
        // it, and vertices stay, so the logged count is unchanged.
        tris = new List<int>(mesh.triangles);

        // This line removes the triangle from de triangle list
        tris.RemoveRange(i, 3);

        // RemoveRange preserves the order of the list, we want that


        // The list is coverted to an array and is assigned to the trinagles 
        // of the mesh
        mesh.triangles = tris.ToArray();

        // Deleting the last triangle leaves i past the end, so it restarts at 0.
        if (i > mesh.triangles.Length - 1)
        {
            i = 0;
        }

        // Just a little check up
        Debug.Log("Count:" + mesh.vertices.Length);

        // Again, lighting might not affect directly to the mesh but too much
        // deformation, can cause cosmetic artifacts 
        mesh.RecalculateNormals();
    }
}
