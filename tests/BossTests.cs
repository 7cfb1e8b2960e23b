using System.Collections.Generic;
using Game.Character;
using Game.Character.CharacterController;
using Game.GlobalComponent;
using Game.Mission.Boss;
using UnityEngine;
using UnityEngine.AI;
using Xunit;

public class BossTests : SceneTest
{
    private HitEntity player;
    private AudioSource sound;

    private void PlayerAt(Vector3 position)
    {
        player = new GameObject("player").AddComponent<HitEntity>();
        player.MaxHealth = player.Health = 1000;
        player.transform.position = position;
        new GameObject("players").AddComponent<PlayerManager>().PlayerAsTarget = player;
        new GameObject("interactions").AddComponent<PlayerInteractionsManager>();
        var sounds = Make<PointSoundManager>();
        // Gives the sound manager one clip named explosion, which the timeout test reads back from
        // the AudioSource.
        Set(sounds, "m_Source", sound = new GameObject("sound").AddComponent<AudioSource>());
        Set(sounds, "m_Clips", new[] { new AudioClip { name = "explosion" } });
        sounds.gameObject.SetActive(true);
    }

    private BossMinionShot Minion(float speed, float lifetime = 15)
    {
        var minion = Make<BossMinionShot>();
        var agent = minion.gameObject.AddComponent<NavMeshAgent>();
        agent.speed = speed;
        Set(minion, "m_NavMeshAgent", agent);
        minion.m_Model = new GameObject("model");
        minion.m_Model.transform.parent = minion.transform;
        minion.m_Explotion = new GameObject("explosion");
        minion.m_Explotion.SetActive(false);
        minion.m_MaxLifeTime = lifetime;
        // Activation comes only after the agent, model, explosion and lifetime are set, and Init
        // comes after activation.
        minion.gameObject.SetActive(true);
        minion.Init(1.5f);
        return minion;
    }

    [Fact]
    public void MinionChasesThePlayerAndBurstsOnceOnReachingIt()
    {
        PlayerAt(new Vector3(10, 0, 0));
        BossMinionShot minion = Minion(3.5f);
        Assert.Equal(450, minion.m_Damage);

        // At speed 3.5 from the origin toward x = 10, two seconds carry the minion about 7 units,
        // short of the player, so there is no damage yet.
        Engine.Run(2);
        Assert.InRange(minion.transform.position.x, 6, 8);
        Assert.Equal(1000, player.Health);
        // By 2.8 seconds it has covered about 9.8 units and bursts on contact: 1000 - 450 = 550.
        // The explosion shows, the model hides, and no sound plays.
        Engine.Run(0.8f);
        Assert.Equal(550, player.Health);
        Assert.True(minion.m_Explotion.activeSelf);
        Assert.False(minion.m_Model.activeSelf);
        Assert.False(sound.isPlaying);
        Assert.True(minion != null);

        // A second later the minion is destroyed and health is still 550, so contact hit only
        // once.
        Engine.Run(1);
        Assert.True(minion == null);
        Assert.Equal(550, player.Health);
    }

    [Fact]
    public void MinionTimingOutBurstsWithSoundAndHitsOnlyInsideTheExplosionRadius()
    {
        PlayerAt(new Vector3(3, 0, 0));
        // Speed 0 keeps the minion at the origin, so only the 2-second lifetime ends it, with the
        // burst between 1.9 and 2.1 seconds.
        Minion(0, lifetime: 2);
        Engine.Run(1.9f);
        Assert.False(sound.isPlaying);
        Engine.Run(0.2f);
        Assert.True(sound.isPlaying);
        Assert.Equal("explosion", sound.clip.name);
        Assert.Equal(550, player.Health);

        // A player 6 units away takes nothing, while one 3 units away took 450, so the burst
        // reaches somewhere between 3 and 6.
        player.transform.position = new Vector3(6, 0, 0);
        Minion(0, lifetime: 2);
        Engine.Run(3);
        Assert.Equal(550, player.Health);
    }

    /// <summary>
    /// Stands in for the ring's shot prefab. Its Init records the multiplier and manager and fires
    /// nothing, and the static list collects every shot whose Init runs.
    /// </summary>
    private class RecordedShot : ShotWeapon
    {
        public static readonly List<RecordedShot> Fired = new List<RecordedShot>();
        public float Multiplier;
        public BossManager Manager;

        public override void Init(float damageMul = 1, BossManager manager = null)
        {
            Multiplier = damageMul;
            Manager = manager;
            Fired.Add(this);
        }
    }

    private LaserRingShot Ring(int shots)
    {
        // Fired is static, so it is cleared before each ring.
        RecordedShot.Fired.Clear();
        var ring = Make<LaserRingShot>();
        Set(ring, "m_ShotPrefab", Make<RecordedShot>());
        ring.countShot = shots;
        ring.m_MaxLifeTime = 3;
        ring.gameObject.SetActive(true);
        return ring;
    }

    [Fact]
    public void LaserRingFiresFromTheEyesEveryHalfSecondThenGoes()
    {
        var boss = new GameObject("boss").AddComponent<BossManager>();
        boss.m_StateController = new GameObject("brain").AddComponent<StateController>();
        boss.m_StateController.eyes = new GameObject("eyes").transform;
        boss.m_StateController.eyes.position = new Vector3(0, 5, 0);
        LaserRingShot ring = Ring(3);

        // The first shot fires inside Init. By 0.4 s no second one has come, and by 1.6 s the cap
        // of countShot 3 has been reached.
        ring.Init(2, boss);
        Assert.Single(RecordedShot.Fired);
        Engine.Run(0.4f);
        Assert.Single(RecordedShot.Fired);
        Engine.Run(1.2f);
        Assert.Equal(3, RecordedShot.Fired.Count);
        Assert.All(RecordedShot.Fired, shot =>
        {
            Assert.Equal(2, shot.Multiplier);
            Assert.Same(boss, shot.Manager);
            Assert.Equal(5, shot.transform.position.y);
        });

        // At 3.6 s in all, past m_MaxLifeTime 3, the ring has been destroyed.
        Engine.Run(2);
        Assert.True(ring == null);
    }

    [Fact]
    public void LaserRingWithoutAManagerFiresNothing()
    {
        LaserRingShot ring = Ring(3);
        // With no BossManager, not even the shot that Init fires at once in the test above
        // appears.
        ring.Init(2);
        Engine.Run(2);
        Assert.Empty(RecordedShot.Fired);
    }

    private BossMovment movement;
    private BossAnimationController animation;
    private NavMeshAgent agent;

    private void BossScene()
    {
        movement = Make<BossMovment>();
        Set(movement, "m_BossAnimationController", animation = movement.gameObject.AddComponent<BossAnimationController>());
        Set(movement, "m_NavMeshAgent", agent = movement.gameObject.AddComponent<NavMeshAgent>());
        // With modifier 2, the animation speed later reads 7, while the agent moves at its default
        // 3.5 units a second.
        Set(movement, "m_SpeedModifier", 2f);
        movement.gameObject.SetActive(true);
    }

    [Fact]
    public void BossTurnsMovesAndStopsWithTheAnimationFollowingItsSpeed()
    {
        BossScene();
        movement.Rotate(0, 90, 0);
        Assert.Equal(1, movement.transform.forward.x, 3);
        // The target's height is ignored, so forward ends flat along z, and a step of 10 is enough
        // to turn the whole 90 degrees.
        movement.RotateToTarget(new Vector3(0, 30, 10), 10);
        Assert.Equal(1, movement.transform.forward.z, 3);
        // A step of 0.1 turns forward only about 0.1 radians toward (-10, 0, 10), leaving x near
        // -sin 0.1 = -0.0998 and y at 0.
        movement.RotateToTarget(new Vector3(-10, -5, 10), 0.1f);
        Assert.Equal(0, movement.transform.forward.y, 3);
        Assert.InRange(movement.transform.forward.x, -0.11f, -0.09f);

        movement.SetDestination(new Vector3(0, 0, 10));
        Engine.Run(1);
        Assert.Equal(7, animation.m_Speed, 3);
        // From z = 0 toward 10 at 3.5 units a second, one second leaves about 6.5.
        Assert.InRange(movement.remainingDistance, 6, 7);
        movement.Stoping(true);
        // While stopped, the distance stays near 6.5; after the release, one more second brings it
        // to about 3.0.
        Engine.Run(1);
        Assert.Equal(0, animation.m_Speed);
        Assert.InRange(movement.remainingDistance, 6, 7);
        movement.Stoping(false);
        Engine.Run(1);
        Assert.InRange(movement.remainingDistance, 3, 4);
    }

    [Fact]
    public void BossMovementIsRefusedWhenDeadOrWhenActionsAreBlocked()
    {
        BossScene();
        // While an action plays, plain Rotate, RotateToTarget, SetDestination and releasing the
        // stop are all refused. Forward stays at its starting z, and the agent stays stopped.
        animation.m_PlayingAction = true;
        movement.Rotate(0, 90, 0);
        movement.RotateToTarget(new Vector3(10, 0, 0), 10);
        Assert.Equal(1, movement.transform.forward.z, 3);
        movement.Stoping(false);
        Assert.True(agent.isStopped);
        movement.SetDestination(new Vector3(0, 0, 10));
        Assert.Equal(0, movement.remainingDistance);
        // A false fourth argument lets the turn through despite the playing action.
        movement.Rotate(0, 90, 0, false);
        Assert.Equal(1, movement.transform.forward.x, 3);

        animation.m_PlayingAction = false;
        // Once dead, the turn is refused even with the false argument, and so are the other calls.
        animation.m_Die = true;
        movement.Rotate(0, 90, 0, false);
        movement.RotateToTarget(new Vector3(0, 0, 10), 10, false);
        movement.SetDestination(new Vector3(0, 0, 10));
        movement.Stoping(false);
        Engine.Run(1);
        Assert.Equal(1, movement.transform.forward.x, 3);
        Assert.True(agent.isStopped);
        Assert.Equal(0, movement.transform.position.z);
    }

    [Fact]
    public void DecisionsReadTheBossHealthHitsAndPlayer()
    {
        var boss = new GameObject("boss").AddComponent<HitEntity>();
        var controller = new GameObject("brain").AddComponent<StateController>();
        controller.m_HitEntity = boss;
        Decision full = new FullHealthDecision(), above = new HealthGraterThanDecision(), below = new HealthLowerThanDecision();
        Decision onHit = new OnHitDecision { InitialDamageRecived = 10 };
        Assert.Equal(new[] { false, true, false }, new[] { full.Decide(controller), above.Decide(controller), below.Decide(controller) });

        // After the 50-point hit, the four decisions read as shown; the 5-point hit after it turns
        // onHit false and below true.
        boss.OnHit(DamageType.Explosion, null, 50, Vector3.zero, Vector3.zero, 0);
        Assert.Equal(new[] { true, false, false, true }, new[] { full.Decide(controller), above.Decide(controller), below.Decide(controller), onHit.Decide(controller) });
        boss.OnHit(DamageType.Explosion, null, 5, Vector3.zero, Vector3.zero, 0);
        Assert.Equal(new[] { false, true }, new[] { onHit.Decide(controller), below.Decide(controller) });
        boss.OnHit(DamageType.Explosion, null, 500, Vector3.zero, Vector3.zero, 0);
        Assert.Equal(0, boss.Health);
        Engine.Run(0.3f);
        Assert.False(onHit.Decide(controller));

        // Chance 0 and 1 make the random decision's outcome fixed.
        Assert.False(new RandomDecision { Chance = 0 }.Decide(controller));
        Assert.True(new RandomDecision { Chance = 1 }.Decide(controller));

        var select = new SelectPlayerTransformDecision();
        Decision decision = select;
        // Until SetPlayerTransform supplies a transform, the decision is false and leaves
        // chaseTarget null; afterwards it is true and chaseTarget is that transform.
        Assert.False(decision.Decide(controller));
        Assert.Null(controller.chaseTarget);
        select.SetPlayerTransform(new GameObject("player").transform);
        Assert.True(decision.Decide(controller));
        Assert.Equal("player", controller.chaseTarget.name);
    }
}
