/*
 * Attaches the package's example scripts to objects built through Levels, runs simulated time and
 * checks transforms and vertex colours at set moments.
 */
using System.Linq;
using ProBuilder2.Common;
using ProBuilder2.Examples;
using UnityEngine;
using Xunit;

/// <summary>The package example scripts.</summary>
public class PackageTests : EngineTest
{
    [Fact]
    public void Basics_moves_both_cubes_out_and_back_forever()
    {
        var basics = Levels.Make("Basics").AddComponent<Basics>();
        basics.cubeA = Levels.Make("CubeA", new Vector3(1, 0, 0)).transform;
        basics.cubeB = Levels.Make("CubeB", new Vector3(0, 0, 1)).transform;
        Engine.Step();
        // Waits add up to 1, 1.5, 2, 3 and 6s; offset is the fraction of the move, so cubeA is
        // expected at (-1,2,0) at offset 1 and back at (1,0,0) at offset 0.
        foreach (var (wait, offset) in new[] { (1f, 1f), (0.5f, 0.5f), (0.5f, 0), (1, 1), (3, 0) })
        {
            Engine.Run(wait);
            Near(new Vector3(1 - 2 * offset, 2 * offset, 0), basics.cubeA.position);
            // cubeB gets the same (-2,2,0) displacement from its own start.
            Near(new Vector3(-2 * offset, 2 * offset, 1), basics.cubeB.position);
        }
    }

    [Fact]
    public void Sequences_moves_turns_and_shrinks_in_four_yoyo_cycles()
    {
        var target = Levels.Make("Target").transform;
        Levels.Make("Sequences").AddComponent<Sequences>().target = target;
        Engine.Step();
        // Checks fall at 1, 2, 3, 4, 6 and 8.5s, each row giving expected x, y, yaw and y scale.
        foreach (var (wait, x, y, yaw, scale) in new[] { (1f, 2f, 2f, 135f, 1f), (1, 4, 2, 135, 0.2f), (1, 2, 2, 135, 1), (1, 0, 0, 0, 1), (2, 4, 2, 135, 0.2f), (2.5f, 0, 0, 0, 1) })
        {
            Engine.Run(wait);
            Near(new Vector3(x, y, 0), target.position);
            // Yaw passes through Signed and is matched within 0.5 degrees.
            Near(yaw, Signed(target.eulerAngles.y), 0.5f);
            Near(scale, target.localScale.y);
        }
    }

    [Fact]
    public void HueCube_colours_each_corner_of_a_new_cube_with_its_own_hue()
    {
        Levels.Make("HueCube").AddComponent<HueCube>();
        Engine.Step();
        var cube = GameObject.Find("Cube");
        Mesh mesh = cube.GetComponent<MeshFilter>().mesh;
        var corners = cube.GetComponent<pb_Object>().sharedIndices;
        // A cube has 8 corners, each shared by 3 faces with its own vertex per face: 8 × 3 = 24.
        Assert.Equal(24, mesh.vertices.Length);
        Assert.Equal(8, corners.Length);
        var hues = new (float, float, float)[] { (1, 0, 0), (1, 0.75f, 0), (0.5f, 1, 0), (0, 1, 0.25f), (0, 1, 1), (0, 0.25f, 1), (0.5f, 0, 1), (1, 0, 0.75f) };
        for (int i = 0; i < 8; i++)
        {
            Assert.Equal(3, corners[i].array.Length);
            // The three vertices of a corner share one position, and each must carry that corner's
            // colour within 0.001.
            Assert.Single(corners[i].array.Select(v => mesh.vertices[v]).Distinct());
            foreach (int v in corners[i].array)
                Near(new Vector3(hues[i].Item1, hues[i].Item2, hues[i].Item3), new Vector3(mesh.colors[v].r, mesh.colors[v].g, mesh.colors[v].b), 0.001f);
        }
    }
}
