using System.Linq;
using UnityEngine;
using Xunit;

public class ChapterTests : HostTest
{
    public ChapterTests()
    {
        PlayerPrefs.SetInt("CurrentChapter", 4);
    }

    private static void Chapter(int chapter) { Start("click PlayButtonPressed", "click Chapter" + chapter + "Pressed"); }
    private static string Times(int times, string line) { return Run(Enumerable.Repeat(line, times).ToArray()); }
    private static T Of<T>(string name) { return GameObject.Find(name).GetComponent<T>(); }
    private static int Count(string name) { return Engine.objects.Count(o => o.name == name); }

    // A touch makes the dragon pose; once it moves again, its stopped agent must run.
    private static void MovesAgainAfterAPose(string dragon, string movingFlag)
    {
        Run("hit " + dragon + " Spear");
        while (!Of<Animator>(dragon).GetBool(movingFlag)) Run("wait 1");
        Assert.False(Of<NavMeshAgent>(dragon).stopped);
    }

    // Kills the first living clone of each wave, then lets it go; the last death loads GameOver.
    private static string KillWave(string enemy, int enemies, int hits, string collider)
    {
        string output = "";
        for (int i = 0; i < enemies; i++)
        {
            Assert.DoesNotContain("GameOver", output);
            output = Times(hits, "hit " + enemy + " " + collider) + Run("wait 1.1");
        }
        return output;
    }

    [Fact]
    public void Chapter1IsWonWhenTheLastOfTheThreeDrachenDies()
    {
        Chapter(1);
        Times(20, "hit Drachen Dagger");
        Assert.Equal(0, ScoreManager.score);
        Run("play Player rightswordattack");
        Times(20, "hit Drachen Dagger");
        Assert.Contains("Score \"Score: 1100\"", Run("show"));
        Assert.True(Of<DrachenHealth>("Drachen").GetIsDead());
        Times(7, "hit Drachen2 ReleasedArcaneArrowCollider");
        Assert.DoesNotContain("GameOver", Run("wait 2.5"));
        Run("play Player rightspearattack");
        Times(13, "hit DrachenInAir Spear");
        Assert.Equal(3309, ScoreManager.score);
        Assert.Contains("level loaded: GameOver", Run("wait 2.1"));
        Assert.True(GameOverScreen.userWon);
    }

    [Fact]
    public void DamageAndScoreFollowTheAttackStateAndColliderName()
    {
        Chapter(1);
        string[][] hits =
        {
            new[] { "leftswordattack", "Dagger", "2.5", "3" }, new[] { "rightswordattack", "Dagger", "5", "5" },
            new[] { "leftspearattack", "Spear", "4", "4" }, new[] { "rightspearattack", "Spear", "8", "8" },
            new[] { "leftswordattack", "Spear", "0", "0" }, new[] { "shield", "Dagger", "0", "0" },
            new[] { "shield", "ReleasedDivineArrowCollider", "10", "10" }, new[] { "shield", "ReleasedArcaneArrowCollider", "15", "15" },
            new[] { "rightswordattack", "CrossBowArrowCollider", "0", "0" },
        };
        DrachenHealth drachen = Of<DrachenHealth>("Drachen");
        foreach (string[] hit in hits)
        {
            float health = drachen.currentHealth;
            int score = ScoreManager.score;
            Run("play Player " + hit[0], "hit Drachen " + hit[1]);
            Assert.Equal(health - float.Parse(hit[2], System.Globalization.CultureInfo.InvariantCulture), drachen.currentHealth);
            Assert.Equal(score + int.Parse(hit[3]), ScoreManager.score);
        }
        Assert.Contains("HitEffect particles played 6 times", Run("show"));
        Assert.Contains("hitSound sound playing", Run("show"));
    }

    [Fact]
    public void Chapter2IsWonWhenBothBossesDieOfCrossbowArrows()
    {
        Chapter(2);
        Run("play Player rightswordattack", "hit DragonBossParent Dagger");
        Assert.Equal(800f, Of<DragonBossHealth>("DragonBossParent").currentHealth);
        Times(54, "hit DragonBossParent CrossBowArrowCollider");
        Assert.DoesNotContain("GameOver", Run("wait 1.5"));
        Times(27, "hit DragonBossParent2 DualCrossBowArrow1Collider");
        Times(27, "hit DragonBossParent2 DualCrossBowArrow2Collider");
        Assert.Equal(7620, ScoreManager.score);
        Assert.Contains("level loaded: GameOver", Run("wait 1.1"));
        Assert.True(GameOverScreen.userWon);
    }

    [Fact]
    public void Chapter3SpawnsTenDragonoidsSkippingWhileThePlayerIsDeadAndIsWonWhenTheyDie()
    {
        Chapter(3);
        Run("wait 20.5");
        Assert.Equal(1, Count("Dragonoid(Clone)"));
        Run("set Player PlayerHealth.currentHealth 0", "wait 20");
        Assert.Equal(1, Count("Dragonoid(Clone)"));
        Run("set Player PlayerHealth.currentHealth 100", "wait 200");
        Assert.Equal(10, Count("Dragonoid(Clone)"));
        Run("wait 40");
        Assert.Equal(10, Count("Dragonoid(Clone)"));
        Assert.Contains("level loaded: GameOver", KillWave("Dragonoid(Clone)", 10, 4, "ReleasedArcaneArrowCollider"));
        Assert.True(GameOverScreen.userWon);
        Chapter(3);
        Run("wait 201");
        Assert.Contains("level loaded: GameOver", KillWave("Dragonoid(Clone)", 10, 4, "ReleasedArcaneArrowCollider"));
    }

    [Fact]
    public void Chapter4IsWonWhenEighteenRedDragonsDieOfCrossbowArrows()
    {
        Chapter(4);
        Run("wait 361");
        Assert.Equal(18, Count("RedDragon(Clone)"));
        Run("play Player rightspearattack", "hit RedDragon(Clone) Spear");
        Assert.Equal(30f, Of<RedDragonHealth>("RedDragon(Clone)").currentHealth);
        Assert.Contains("level loaded: GameOver", KillWave("RedDragon(Clone)", 18, 2, "CrossBowArrowCollider"));
        Assert.Equal(18 * 330, ScoreManager.score);
        Chapter(4);
        Run("wait 361");
        Assert.Contains("level loaded: GameOver", KillWave("RedDragon(Clone)", 18, 2, "CrossBowArrowCollider"));
    }

    [Fact]
    public void DrachenWalkToThePlayerPoseAfterTouchesAndAttackEveryEightSecondsInRange()
    {
        Chapter(1);
        Assert.Contains("Drachen Animator IsWalking=True agent heading to (10.0, 0.0, 5.0) DrachenHealth", Run("hit Drachen Ground", "show"));
        Assert.Contains("Drachen Animator IsWalking=False agent heading to (10.0, 0.0, 5.0) stopped", Run("hit Drachen Spear", "show"));
        Run("enter Drachen Player", "wait 8.1");
        Assert.Equal(1, Of<ParticleSystem>("Flame").plays);
        Assert.Contains("Attack agent", Run("show"));
        Run("wait 7");
        Assert.Equal(1, Of<ParticleSystem>("Flame").plays);
        Run("wait 1.1");
        Assert.Equal(2, Of<ParticleSystem>("Flame").plays);
        Run("exit Drachen Player", "wait 9");
        Assert.Equal(2, Of<ParticleSystem>("Flame").plays);
        MovesAgainAfterAPose("Drachen", "IsWalking");
        Run("set Player PlayerHealth.currentHealth 0");
        Assert.Contains("PlayerDead", Run("show").Split('\n').First(l => l.StartsWith("Drachen ")));
    }

    [Fact]
    public void FlyingEnemiesFlyRiseAndTakeARandomHeight()
    {
        Chapter(2);
        Assert.Contains("DragonBossParent Animator IsFlying=True agent heading to (10.0, 0.0, 5.0)", Run("show"));
        MovesAgainAfterAPose("DragonBossParent", "IsFlying");
        Run("scene DragonoidArmy", "wait 20.5");
        Of<Animator>("Dragonoid(Clone)").SetBool("IsFlying", true);
        Run("wait 1");
        Assert.True(GameObject.Find("Dragonoid(Clone)").transform.position.y > 5f);
        Run("scene RedSky", "wait 20.5");
        NavMeshAgent agent = Of<NavMeshAgent>("RedDragon(Clone)");
        Assert.InRange(agent.height, 260f, 320f);
        Assert.Equal(agent.height * 0.8214286f, agent.baseOffset);
        MovesAgainAfterAPose("RedDragon(Clone)", "IsFlying");
    }

    [Fact]
    public void EnemySoundsHonourFXAndPauseWhileTimeStands()
    {
        Chapter(1);
        Assert.Contains("wingsSound sound playing", Run("show"));
        Assert.Contains("wingsSound sound paused", Run("timescale 0", "wait 1", "show"));
        Assert.Contains("wingsSound sound playing", Run("timescale 1", "show"));
        PlayerPrefs.SetInt("FXSetting", 0);
        Chapter(1);
        Assert.DoesNotContain("sound playing", Run("show"));
    }

    [Fact]
    public void ShieldTakesFlamesOnlyInTheShieldStateAndIsDestroyedOnce()
    {
        Chapter(1);
        Times(5, "flame Shield");
        Assert.Equal(100f, Of<Shield>("Shield").currentHealth);
        Run("play Player shield");
        Times(99, "flame Shield");
        Assert.Contains("Shield Shield startingHealth=100 currentHealth=1", Run("show"));
        Assert.DoesNotContain("Shield", Run("flame Shield", "show"));
    }

    [Fact]
    public void OrdinaryArrowsAreRemovedShortlyAfterAHitAndSpecialOnesStay()
    {
        Chapter(1);
        Assert.Contains("\nArrow Arrow", Run("hit Drachen ArrowCollider", "hit Drachen CrossBowArrowCollider", "hit Drachen DualCrossBowArrow1Collider", "show"));
        string output = Run("wait 0.1", "show");
        Assert.DoesNotContain("\nArrow Arrow", output);
        Assert.Contains("\nCrossBowArrow Arrow", output);
        Assert.Contains("\nDualCrossBowArrow1 Arrow", output);
    }

    [Fact]
    public void MenuDragonActsAfterOneSecondThenEveryFour()
    {
        Random.seed = 0;
        Assert.DoesNotContain("IsWalking", Start("wait 0.9", "show"));
        Assert.Contains("DrachenMainMenu Animator IsWalking=True DrachenMainMenu", Run("wait 0.2", "show"));
        Assert.Equal(0, Of<ParticleSystem>("Flame").plays);
        Run("wait 3.8");
        Assert.Equal(0, Of<ParticleSystem>("Flame").plays);
        Assert.Contains("DrachenMainMenu Animator IsWalking=False triggers=Attack", Run("wait 0.2", "show"));
        Assert.Equal(1, Of<ParticleSystem>("Flame").plays);
        Assert.Contains("AttackSound sound playing", Run("wait 4", "show"));
        Assert.Equal(2, Of<ParticleSystem>("Flame").plays);
    }

    [Fact]
    public void SimpleActivatorMenuActivatesTheNextObjectAloneOnNextCamera()
    {
        Start("scene Demo");
        Assert.Contains("CamSwitchButton \"FirstObject\"\nFirstObject\n", Run("show"));
        string output = Run("button NextCamera", "show");
        Assert.Contains("CamSwitchButton \"SecondObject\"\nSecondObject\n", output);
        Assert.DoesNotContain("FirstObject", output);
        Assert.Contains("CamSwitchButton \"FirstObject\"\nFirstObject\n", Run("button NextCamera", "button NextCamera", "show"));
    }

    [Fact]
    public void TimedObjectActivatorActsAfterEachEntrysDelay()
    {
        Start("scene Demo");
        string output = Run("show", "wait 1.1", "show");
        Assert.Equal(1, output.Split("ActivatedObject").Length - 1);
        Assert.Contains("DeactivatedObject", Run("show"));
        Assert.DoesNotContain("DeactivatedObject", Run("wait 1", "show"));
        Assert.Equal(1, Count("DestroyedObject"));
        Run("wait 1");
        Assert.Equal(0, Count("DestroyedObject"));
        Assert.Equal("level loaded: Demo\n", Run("wait 2"));
        Assert.Equal(1, Count("DestroyedObject"));
    }
}
