/*
 * Merges several meshes into one skinned mesh on this object at startup. Start gathers the mesh
 * filters, sums their array sizes, then copies every vertex, normal, UV and offset triangle index
 * into shared arrays, binding each source transform as a bone. The source renderers are hidden,
 * and this object's MeshRenderer is replaced by a SkinnedMeshRenderer that draws the merged mesh.
 */
using UnityEngine;

public class MeshMerger : MonoBehaviour
{
    public MeshFilter[] meshFilters;
    public Material material;

    void Start()
    {
        // With no filters assigned, every MeshFilter under this object is collected, including its
        // own.
        if(meshFilters.Length == 0)
        {
            Component[] filters= GetComponentsInChildren(typeof(MeshFilter));
            meshFilters= new MeshFilter[filters.Length];
            int i= 0;
            foreach( Component filter in filters ){
                meshFilters[i++] = (MeshFilter)filter;
            }
        }

        int numPointsTotal= 0;
        int numNormalsTotal =  0;
        int numTrianglesTotal =  0;
        int numUvTotal= 0;

        foreach( MeshFilter filter in meshFilters )
        {
            numPointsTotal += filter.mesh.vertices.Length;
            numNormalsTotal += filter.mesh.normals.Length;
            numTrianglesTotal += filter.mesh.triangles.Length;
            numUvTotal += filter.mesh.uv.Length;
            // Without an assigned material, the first filter's renderer material is used for the
            // whole mesh.
            if (material == null)
            {
                material = filter.gameObject.renderer.material;
            }
        }

        Vector3[] vertices= new Vector3[numPointsTotal];
        // When any source has normals or UVs, those arrays get one slot per vertex so they stay
        // index-aligned with the vertices.
        Vector3[] normals = new Vector3[numNormalsTotal > 0 ? numPointsTotal : 0];
        Transform[] bones = new Transform[meshFilters.Length];
        Matrix4x4[] bindPoses = new Matrix4x4[meshFilters.Length];
        BoneWeight[] weights= new BoneWeight[numPointsTotal];
        int[] triangles = new int[numTrianglesTotal];
        Vector2[] uv = new Vector2[numUvTotal > 0 ? numPointsTotal : 0];

        int iStartVertices = 0;
        int iStartNormals = 0;
        int iStartTriangles = 0;
        int iStartUvs = 0;
        int iBone = 0;

        foreach (MeshFilter filter in meshFilters)
        {
            // The normal and UV cursors restart at this mesh's first vertex, so each normal and UV
            // lands at the same index as its vertex.
            iStartNormals = iStartVertices;
            iStartUvs = iStartVertices;
            foreach (int triangle in filter.mesh.triangles)
            {
                // Indices are shifted past the earlier meshes' vertices: if the first mesh has 4
                // vertices, index 0 of the second mesh becomes 4.
                triangles[iStartTriangles++] = triangle + iStartVertices;
            }
            bones[iBone] = filter.transform;
            // Each vertex gets full weight on its own source's bone with an identity bind pose, so
            // that child's transform places it.
            bindPoses[iBone] = Matrix4x4.identity;
            foreach (Vector3 vertex in filter.mesh.vertices)
            {
                weights[iStartVertices].weight0 = 1;
                weights[iStartVertices].boneIndex0 = iBone;
                vertices[iStartVertices++] = vertex;
            }
            foreach (Vector3 normal in filter.mesh.normals)
            {
                normals[iStartNormals++] = normal;
            }
            foreach (Vector2 v in filter.mesh.uv)
            {
                uv[iStartUvs++] = v;

            }
            iBone++;

            MeshRenderer childRenderer = filter.gameObject.GetComponent(typeof(MeshRenderer)) as MeshRenderer;
            if (childRenderer)
            {
                childRenderer.enabled = false;
            }
        }
        Mesh mesh = new Mesh();
        mesh.name = gameObject.name;
        mesh.vertices = vertices;
        mesh.normals = normals;
        mesh.boneWeights = weights;
        mesh.uv = uv;
        mesh.triangles = triangles;
        mesh.bindposes = bindPoses;

        MeshRenderer ownRenderer = gameObject.GetComponent(typeof(MeshRenderer)) as MeshRenderer;
        if (ownRenderer)
        {
            // DestroyImmediate removes the MeshRenderer at once, because a GameObject can hold
            // only one renderer and the skinned one is added next.
            DestroyImmediate(ownRenderer);
        }
        SkinnedMeshRenderer r = gameObject.AddComponent(typeof(SkinnedMeshRenderer)) as SkinnedMeshRenderer;
        r.sharedMesh = mesh;
        r.bones = bones;
        renderer.material = material;
    }
}
