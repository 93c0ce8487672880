using System.IO;
using Lordedor.Protocol.Baccarat;
using Thrift.Protocol;
using Thrift.Transport;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    public class FoundationTests
    {
        [Fact]
        public void ThriftStructRoundTripKeepsEveryFieldSet()
        {
            var sent = new Msg_BCR_States { Remote = true, Player = true, PlayerPair = false, Tie = true, Banker = false, BankerPair = true, Pass = 1, Reset = 0, Deal = 2, Rebet = 3, Double = 4 };
            var stream = new MemoryStream();
            // Write-only transport here, read-only below. The stream is rewound in between.
            sent.Write(new TBinaryProtocol(new TStreamTransport(null, stream)));
            stream.Position = 0;
            var read = new Msg_BCR_States();
            read.Read(new TBinaryProtocol(new TStreamTransport(stream, null)));

            Assert.Equal(sent.ToString(), read.ToString());
            // Zero and false values that were assigned still count as set, so they are written and
            // read back.
            Assert.True(read.__isset.reset);
            Assert.True(read.__isset.bankerPair);
        }

        [Fact]
        public void LruCacheDropsLeastRecentlyUsed()
        {
            var evicted = new System.Collections.Generic.List<string>();
            // Capacity 2, and every entry has size 1, so the third Put evicts one entry.
            var cache = new LruCache<string, string>(2, (k, v) => 1, (k, v) => evicted.Add(k));
            cache.Put("a", "A");
            cache.Put("b", "B");
            // Reading "a" makes it recent, so "b" becomes the least recently used.
            Assert.Equal("A", cache.Get("a"));
            cache.Put("c", "C");

            Assert.Equal(new[] { "b" }, evicted);
            Assert.Null(cache.Get("b"));
            Assert.Equal("A", cache.Get("a"));
            Assert.Equal(2, cache.size);
        }

        [Fact]
        public void TriangulatorClipsAConcavePolygon()
        {
            // A notched rectangle: five corners, the one at (2,1) reflex.
            var l = new[] { new Vector3(0, 0), new Vector3(4, 0), new Vector3(4, 3), new Vector3(2, 1), new Vector3(0, 3) };
            int[] tris = Triangulator.Triangulate(l);

            // Five corners give three triangles, which is nine indices.
            Assert.Equal(9, tris.Length);
            float area = 0;
            for (int i = 0; i < tris.Length; i += 3)
            {
                Vector3 a = l[tris[i]], b = l[tris[i + 1]], c = l[tris[i + 2]];
                // The cross product gives twice the signed area. Zero would mean a degenerate
                // triangle.
                float twice = (b.x - a.x) * (c.y - a.y) - (c.x - a.x) * (b.y - a.y);
                Assert.True(twice != 0);
                area += Mathf.Abs(twice) / 2;
                // No triangle covers the notch above the reflex corner.
                Vector3 centre = (a + b + c) / 3;
                // The notch is the region above y = 1 + |x - 2|.
                Assert.False(centre.y > 1 + System.Math.Abs(centre.x - 2));
            }
            // The 4 × 3 rectangle is 12. The notch triangle (0,3), (2,1), (4,3) is 4 × 2 / 2 = 4,
            // so 12 - 4 = 8.
            Assert.Equal(8f, area, 3);
        }
    }
}
