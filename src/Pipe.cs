/*
 * On Awake, gives the pipe a random rotation about its up axis and a random mesh. The mesh is
 * taken from the array that obstType selects. The same mesh goes to both the MeshFilter and the
 * MeshCollider, so the collision shape matches what is drawn. Both methods are public and can be
 * called again to reshuffle an existing pipe.
 */
using UnityEngine;

public class Pipe : MonoBehaviour
{
    public int numberOfSides;

    public int obstType;

    public Mesh[] meshes0;
    public Mesh[] meshes1;
    public Mesh[] meshes2;
    public Mesh[] meshes3;

    [HideInInspector]
    public float rotationDegrees;

    void Awake()
    {
        RandomRotation();
        RandomMesh();
    }

    public void RandomRotation()
    {
        // Stored for other code to read; the rotation below does not use it.
        rotationDegrees = 360f / numberOfSides;

        // The float range allows any angle, not only face-aligned steps.
        transform.Rotate(Vector3.up, Random.Range(-360f, 360f));
    }

    public void RandomMesh()
    {
        // Values outside 0 to 3 leave the current mesh unchanged.
        switch (obstType)
        {
            case 0:

                // The integer Random.Range excludes its upper bound, so the index runs from 0 to
                // Length minus 1.
                Mesh randomMesh0 = meshes0[Random.Range(0, meshes0.Length)];
                GetComponent<MeshFilter>().mesh = randomMesh0;
                GetComponent<MeshCollider>().sharedMesh = randomMesh0;

                break;

            case 1:

                Mesh randomMesh1 = meshes1[Random.Range(0, meshes1.Length)];
                GetComponent<MeshFilter>().mesh = randomMesh1;
                GetComponent<MeshCollider>().sharedMesh = randomMesh1;

                break;

            case 2:

                Mesh randomMesh2 = meshes2[Random.Range(0, meshes2.Length)];
                GetComponent<MeshFilter>().mesh = randomMesh2;
                GetComponent<MeshCollider>().sharedMesh = randomMesh2;

                break;

            case 3:

                Mesh randomMesh3 = meshes3[Random.Range(0, meshes3.Length)];
                GetComponent<MeshFilter>().mesh = randomMesh3;
                GetComponent<MeshCollider>().sharedMesh = randomMesh3;

                break;
        }
    }
}
