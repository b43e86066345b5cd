using System.Linq;
using UnityEngine;
using Xunit;

// The engine and stats are static, so tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class animalchangetests
{
    [Fact]
    public void tap_cycles_lion_dog_cheetah_cat_and_back()
    {
        playerloop.clear();
        var player = new GameObject("Player");
        var change = player.AddComponent<animalchange>();
        change.animalsmodal = new[] { "lionbody", "dogbody", "cheetahbody", "catbody" }.Select(n =>
        {
            var body = new GameObject(n);
            body.AddComponent<SpriteRenderer>();
            return body;
        }).ToArray();
        change.partical = new GameObject("partical");
        playerloop.frame(1 / 60f);
        foreach (var expected in new[] { "dog", "cheetah", "cat", "lion" })
        {
            change.changeanimal();
            Assert.Equal(expected, stats.currentanimal_obj.ToString());
            Assert.Equal(new[] { expected + "body" }, change.animalsmodal.Where(b => b.GetComponent<SpriteRenderer>().enabled).Select(b => b.name));
        }
    }
}
