/*
 * Tests the Mason's random level generator and the small scripts of the scratch scene. ReachBottom
 * floods the ten-by-seven grid from the bottom row through non-metal cells, so the ring test can
 * require that metal cuts off no cell. Another test searches seeds for the layout whose only brick
 * is the fallback powerup brick. The remaining tests load the scratch scene and check movement, a
 * powerup effect, the printed level rows and a logged key code.
 */
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>The random level generator and the four throwaway scripts, in the scenes the program builds.</summary>
public class StartTests : GameTest
{
    /// <summary>
    /// Breadth-first search over the 70-byte level, read as ten rows of seven at index r*7+c. It
    /// starts from each non-metal cell of the bottom row (bytes 63 to 69), moves through
    /// neighbouring non-metal cells in four directions, and returns which cells were reached.
    /// </summary>
    static bool[,] ReachBottom(byte[] level)
    {
        var seen = new bool[10, 7];
        var queue = new System.Collections.Generic.Queue<(int, int)>();
        for (int c = 0; c < 7; c++) if (level[63 + c] != 'M') { seen[9, c] = true; queue.Enqueue((9, c)); }
        while (queue.Count > 0)
        {
            var (r, c) = queue.Dequeue();
            foreach (var (nr, nc) in new[] { (r - 1, c), (r + 1, c), (r, c - 1), (r, c + 1) })
                if (nr >= 0 && nr < 10 && nc >= 0 && nc < 7 && !seen[nr, nc] && level[nr * 7 + nc] != 'M') { seen[nr, nc] = true; queue.Enqueue((nr, nc)); }
        }
        return seen;
    }

    [Fact]
    public void RandomLevelsKeepTheirRings()
    {
        Restart("gameplay");
        var mason = Find<MasonScript>("Mason");
        for (int level = 0; level < 25; level++)
            for (int seed = 0; seed < 40; seed++)
            {
                // Seeding from the level and seed keeps every case repeatable.
                Random.seed = seed * 31 + level;
                byte[] bytes = mason.getRandomLevelBytes(level);
                Assert.Equal(70, bytes.Length);
                Assert.All(bytes, b => Assert.Contains((char)b, "0M1234ABCD"));
                var reach = ReachBottom(bytes);
                for (int r = 0; r < 10; r++)
                    for (int c = 0; c < 7; c++)
                    {
                        char cell = (char)bytes[r * 7 + c];
                        // Below level 10 the outer ring must be empty. Below level 20 it may hold
                        // bricks but no metal, and from level 20 on metal is allowed there too.
                        bool outerRing = r == 0 || r == 9 || c == 0 || c == 6;
                        if (outerRing && level < 10) Assert.Equal('0', cell);
                        if (outerRing && level < 20) Assert.NotEqual('M', cell);
                        if (cell != 'M') Assert.True(reach[r, c], "cell " + r + "," + c + " of level " + level + " is walled off by metal");
                    }
                // Every level needs at least one breakable brick.
                Assert.Contains(bytes, b => "1234ABCD".Contains((char)b));
            }
    }

    [Fact]
    public void EmptyRandomLevelGetsThePowerupBrick()
    {
        Restart("gameplay");
        var mason = Find<MasonScript>("Mason");
        bool fallbackSeen = false;
        // Tries up to 20000 seeds for a level-0 layout whose only brick is a 'D' at index 32, that
        // is row 4, column 4.
        for (int seed = 0; seed < 20000 && !fallbackSeen; seed++)
        {
            Random.seed = seed;
            byte[] bytes = mason.getRandomLevelBytes(0);
            var bricks = Enumerable.Range(0, 70).Where(i => "1234ABCD".Contains((char)bytes[i])).ToList();
            fallbackSeen = bricks.Count == 1 && bricks[0] == 4 * 7 + 4 && bytes[32] == 'D';
        }
        Assert.True(fallbackSeen);
    }

    [Fact]
    public void ThrowawayThisCodeMovesWithTheArrowKeysAndTheGamepad()
    {
        Host.Gamepad(true);
        Host.LoadFirst("scratch");
        Host.Frame();
        var mover = GameObject.Find("ThrowawayThisCode").transform;
        Host.Key(KeyCode.LeftArrow, 10);
        // Ten Left presses must leave it at x -2, and three presses of the gamepad's right button
        // must bring it to -1.8.
        Assert.Equal(-2f, mover.position.x, 3);
        Host.Key(KeyCode.JoystickButton0 + GamepadManagerScript.B_Right, 3);
        Assert.Equal(-1.8f, mover.position.x, 3);
    }

    [Fact]
    public void PowerupTesterShowsTheEffectUntilItEnds()
    {
        Restart("scratch");
        Host.Key(KeyCode.G, 1);
        Host.Frames(5);
        Assert.Contains("# powerup effect", Screen);
        Host.Frames(30);
        Assert.Null(GameObject.FindGameObjectWithTag("PowerupGetEffect"));
    }

    [Fact]
    public void BrickGenTestPrintsOneLevel()
    {
        Restart("scratch");
        Host.Frames(3);
        int start = Host.log.IndexOf("GENERATING...");
        Assert.True(start >= 0);
        // After the GENERATING... line come ten rows of seven two-digit cells and then a timing
        // line, and the header line appears only once.
        Assert.All(Host.log.Skip(start + 1).Take(10), row => Assert.Matches("^([0-9]{2}){7}$", row));
        Assert.StartsWith("Generated level in", Host.log[start + 11]);
        Assert.Single(Host.log, line => line == "GENERATING...");
    }

    [Fact]
    public void InputRemapTestLogsTheKeyCode()
    {
        Restart("scratch");
        Host.Key(KeyCode.T, 1);
        Assert.Contains("Detected key code: T", Host.log);
    }
}
