// The prefabs of scene 0 (enemies, hazards, pooled items, projectiles, effects), kept under the
// inactive "Prefabs" holder so they never run themselves; the Spawner's spawn points and tables.
using System.Collections.Generic;
using UnityEngine;

public static partial class SceneBuilder
{
    /// <summary>
    /// Keyed by Enemy's parameters joined into one string. BuildPrefabs clears it first; without
    /// that, a second build in the same process would hand back the variants made by the first
    /// build instead of making new ones.
    /// </summary>
    static readonly Dictionary<string, GameObject> enemyVariants = new Dictionary<string, GameObject>();

    // A prefab with a sprite, component T and a small box collider.
    static GameObject Projectile<T>(string name, string tag = null) where T : Component
    {
        // The collider is 0.4 by 0.4 whatever the sprite. The optional tag goes to Spr, so
        // projectiles that skip it get whatever Spr does without one.
        GameObject go = Box(Spr(name, prefabs, 0, 0, tag).gameObject, 0.4f, 0.4f);
        go.AddComponent<T>();
        return go;
    }

    static void BuildPrefabs()
    {
        enemyVariants.Clear();
        // Pooled's arguments here are meat, health, exp and gold. The coin gives 1 gold and
        // nothing else. Small meat gives 5 health and 1 exp, and big meat gives 8 and 1.5, neither
        // with gold.
        pooler.coin = Pooled("Coin", false, 0, 0, 1);
        pooler.smallMeat = Pooled("SmallMeat", true, 5, 1, 0);
        pooler.bigMeat = Pooled("BigMeat", true, 8, 1.5f, 0);
        pooler.projectile0 = Projectile<Projectile>("Projectile0", "EnemyProjectile");
        pooler.projectile1 = Projectile<Projectile>("Projectile1", "EnemyProjectile");
        // Projectile0 moves at 7. Projectile1 moves at 5 and is the one flagged as an explosion
        // projectile.
        pooler.projectile0.GetComponent<Projectile>().moveSpeed = 7;
        pooler.projectile1.GetComponent<Projectile>().moveSpeed = 5;
        pooler.projectile1.GetComponent<Projectile>().explosionProjectile = true;

        gm.levelFlag = Box(Spr("LevelFlag", prefabs).gameObject, 0.5f, 12);
        gm.levelFlag.AddComponent<LevelFlag>();
        // There are three explosion effects, each an empty object with a ParticleSystem and a
        // ParticaleAnimator added.
        gm.explosionEffect = new GameObject[3];
        for (int i = 0; i < 3; i++)
        {
            gm.explosionEffect[i] = Make("Explosion" + i, prefabs);
            gm.explosionEffect[i].AddComponent<ParticleSystem>();
            gm.explosionEffect[i].AddComponent<ParticaleAnimator>();
        }

        // Index ranges the Spawner draws from grow with distance, so later indexes carry more armour and guns.
        spawner.normalEnemy = new GameObject[23];
        spawner.fatEnemy = new GameObject[23];
        // Trace for i: w = i % 4. A normal enemy gets armour i / 8 (0 for i 0-7, 1 for 8-15, 2 for
        // 16-22), one weapon when w > 0, w - 1 projectiles and reflection when i % 5 == 4. A fat
        // enemy gets armour 1 + i / 12, a weapon only when w == 3, no projectiles and reflection
        // when i % 6 == 5. Because Enemy caches by key, equal parameter sets share one object:
        // normalEnemy[1] and [5] both get (0, 1, 0, no reflect) and are the same GameObject.
        for (int i = 0; i < 23; i++)
        {
            int w = i % 4;
            spawner.normalEnemy[i] = Enemy("NormalEnemy", i / 8, w > 0 ? 1 : 0, w > 0 ? w - 1 : 0, false, i % 5 == 4);
            spawner.fatEnemy[i] = Enemy("FatEnemy", 1 + i / 12, w == 3 ? 1 : 0, 0, false, i % 6 == 5);
        }
        // The last two are riders, which Enemy gives a left speed of 3. Only the fourth has a
        // weapon, and its projectileNum is 0.
        spawner.dogEnemy = new[]
        {
            Enemy("DogEnemy", 0, 0, 0, false, false), Enemy("DogEnemy", 1, 0, 0, false, false),
            Enemy("DogEnemy", 1, 0, 0, true, false), Enemy("DogEnemy", 2, 1, 0, true, false)
        };
        // Trace: armour 1 + i / 3 gives 1,1,1,2,2,2,3,3. Odd i carry two weapons, projectiles are
        // i % 3, and i >= 4 reflect. So i = 5 is armour 2, two weapons, two projectiles,
        // reflecting.
        spawner.giantEnemy = new GameObject[8];
        for (int i = 0; i < 8; i++)
        {
            spawner.giantEnemy[i] = Enemy("GiantEnemy", 1 + i / 3, i % 2 == 1 ? 2 : 0, i % 3, false, i >= 4);
        }

        // The three rockets share a name and differ only in dash speed: 10, 14 and 18.
        spawner.rocket = new GameObject[3];
        for (int i = 0; i < 3; i++)
        {
            spawner.rocket[i] = Box(Spr("Rocket", prefabs, 0, 0, "Hazard").gameObject, 1, 0.5f);
            spawner.rocket[i].AddComponent<Rocket>().dashSpeed = 10 + 4 * i;
        }
        // ShootPos sits left of and above the tank's centre. The missile is its own prefab under
        // the holder, reached only through tank.missile.
        Tank tank = Box(Spr("Tank", prefabs, 0, 0, "Hazard").gameObject, 1.5f, 1).AddComponent<Tank>();
        tank.shootPos = Make("ShootPos", tank.transform, -0.8f, 0.3f).transform;
        tank.missile = Box(Spr("TankMissile", prefabs, 0, 0, "EnemyProjectile").gameObject, 0.6f, 0.3f);
        tank.missile.AddComponent<TankMissile>();
        spawner.tank = new[] { tank.gameObject };

        // spawnEnemy reads elements of the enemy arrays filled above, so this block must stay
        // after those loops or it would read an unfilled array.
        AirSupport air = Box(Spr("AirSupport", prefabs, 0, 0, "AirSupport").gameObject, 2, 1).AddComponent<AirSupport>();
        air.spawnEnemy = new[] { spawner.normalEnemy[0], spawner.normalEnemy[1], spawner.dogEnemy[0] };
        air.spawnPos = Make("SpawnPos", air.transform, 0, -0.5f).transform;
        spawner.airSupport = new[] { air.gameObject };

        // The wire is a thin, tall hazard (0.3 by 2) dealing 25. The spikeball gets a circle
        // collider instead of Box, deals 30 and moves up and down.
        Hazard wire = Box(Spr("Wire", prefabs, 0, 0, "Hazard").gameObject, 0.3f, 2).AddComponent<Hazard>();
        wire.damage = 25;
        spawner.wire = new[] { wire.gameObject };
        Hazard spike = Spr("Spikeball", prefabs, 0, 0, "Hazard").gameObject.AddComponent<Hazard>();
        spike.gameObject.AddComponent<CircleCollider2D>();
        spike.damage = 30;
        spike.upDownMovement = true;
        spawner.spikeball = new[] { spike.gameObject };

        // The box is an Edible that cannot be eaten and gives no health, exp or gold. It is tagged
        // "Box" rather than as a pooled edible.
        Edible box = Box(Spr("Box", prefabs, 0, 0, "Box").gameObject, 0.8f, 0.8f).AddComponent<Edible>();
        box.moveSpeed = 0;
        box.notEatable = true;
        box.recoverHealthAmount = 0;
        box.increaseExpAmount = 0;
        box.dropGold = 0;
        spawner.box = box.gameObject;

        spawner.coinDropTime = 5;
        // Lanes 0-10 across the floor (y 1 to -2.8) just off the right edge, 11 above it, 12 in the sky.
        spawner.spawnRight = new Transform[13];
        for (int i = 0; i < 13; i++)
        {
            // Trace: i = 0 gives y 1, and i = 10 gives 1 - 3.8 = -2.8. Lane 11 sits at 2 and lane
            // 12 at 3.5, all at x 12 under the Spawner.
            float y = i < 11 ? 1 - 0.38f * i : i == 11 ? 2 : 3.5f;
            spawner.spawnRight[i] = Make("SpawnRight" + i, spawner.transform, 12, y).transform;
        }
        // Rates are metres between spawns (fewer further on); each kind starts at its first distance.
        spawner.normalEnemySpawnRate = Rates(20, 8);
        spawner.normalEnemySpawnDistance = Distances(0, 9);
        spawner.fatEnemySpawnRate = Rates(45, 8);
        spawner.fatEnemySpawnDistance = Distances(30, 9);
        spawner.dogEnemySpawnRate = Rates(50, 7);
        spawner.dogEnemySpawnDistance = Distances(90, 8);
        spawner.giantEnemySpawnRate = Rates(70, 6);
        spawner.giantEnemySpawnDistance = Distances(150, 7);
        spawner.rocketSpawnRate = Rates(60, 5);
        spawner.rocketSpawnDistance = Distances(50, 6);
        spawner.tankSpawnRate = Rates(90, 8);
        spawner.tankSpawnDistance = Distances(130, 9);
        spawner.airSupportSpawnRate = Rates(110, 6);
        spawner.airSupportSpawnDistance = Distances(110, 7);
        spawner.wireSpawnRate = Rates(45, 6);
        spawner.wireSpawnDistance = Distances(10, 7);
        spawner.spikeballSpawnRate = Rates(60, 6);
        spawner.spikeballSpawnDistance = Distances(70, 7);
    }

    /// <summary>
    /// Each entry is 6% of the first smaller than the one before. Entry 7 of Rates(45, 8) is 45 *
    /// 0.58 = 26.1. Values stay positive while n is at most 16.
    /// </summary>
    static float[] Rates(float first, int n)
    {
        float[] a = new float[n];
        for (int i = 0; i < n; i++)
        {
            a[i] = first * (1 - 0.06f * i);
        }
        return a;
    }

    // Steps of 150 m from the first distance; the last bound is out of reach so spawning never stops.
    static float[] Distances(float first, int n)
    {
        float[] a = new float[n];
        for (int i = 0; i < n; i++)
        {
            // Trace for Distances(30, 9): 30, 180, ... up to 30 + 150 * 7 = 1080, then 1000000.
            // With n = 1 the array holds only the 1000000 bound.
            a[i] = i < n - 1 ? first + 150 * i : 1000000;
        }
        return a;
    }

    // Coins and meat: pooled edibles the player, the magnet and the mother maggot take.
    static GameObject Pooled(string name, bool meat, float health, float exp, double gold)
    {
        // The tag "ObjectPoolEdible" is what Host.Screen counts as pooled rather than listing with
        // a position.
        GameObject go = Spr(name, prefabs, 0, 0, "ObjectPoolEdible").gameObject;
        go.AddComponent<CircleCollider2D>().radius = 0.3f;
        Edible e = go.AddComponent<Edible>();
        e.isObjectPool = true;
        // coin is set to !meat, so every pooled edible is exactly one of coin or meat.
        e.coin = !meat;
        e.meat = meat;
        e.moveSpeed = 0;
        e.recoverHealthAmount = health;
        e.increaseExpAmount = exp;
        e.dropGold = gold;
        if (meat)
        {
            // Only meat gets a Meat component, pointed at the sprite renderer Spr put on this same
            // object.
            Meat m = go.AddComponent<Meat>();
            m.spriteR = go.GetComponent<SpriteRenderer>();
            m.meatImage = Sprites(2);
        }
        return go;
    }

    // One enemy variant (made once, shared by the Spawner's arrays): body with animator, shadow,
    // armour pieces, and weapons with their shoot points.
    static GameObject Enemy(string kind, int armour, int weapons, int projectileNum, bool rider, bool reflect)
    {
        // The bools join in as their text, so the key for a plain dog enemy reads
        // DogEnemy000FalseFalse.
        string key = kind + armour + weapons + projectileNum + rider + reflect;
        GameObject go;
        if (enemyVariants.TryGetValue(key, out go))
        {
            return go;
        }
        bool giant = kind == "GiantEnemy";
        // Giants get a 1.6 by 1.6 box, and every other kind gets 1 by 1. The root is tagged
        // "Edible".
        go = Box(Make(kind, prefabs, 0, 0, "Edible"), giant ? 1.6f : 1, giant ? 1.6f : 1);
        Enemy e = go.AddComponent<Enemy>();
        SpriteRenderer body = Spr("Body", go.transform);
        body.gameObject.AddComponent<Animator>();
        e.body = body.gameObject;
        e.bodySpriteRenderer = body;
        e.body_idle = blank;
        e.body_runaway = blank;
        e.body_damaged = blank;
        e.shadow = Spr("Shadow", go.transform, 0, -0.5f).gameObject;
        e.meatSprites = Sprites(1);
        e.armor = new GameObject[armour];
        for (int i = 0; i < armour; i++)
        {
            // Armour pieces stack 0.1 apart upward. Weapons stack 0.3 apart, each 0.4 left of the
            // body, with its shoot point a further 0.3 left.
            e.armor[i] = Spr("Armor" + i, go.transform, 0, 0.1f * i).gameObject;
        }
        e.weapon = new GameObject[weapons];
        e.shootPos = new Transform[weapons];
        for (int i = 0; i < weapons; i++)
        {
            e.weapon[i] = Spr("Weapon" + i, go.transform, -0.4f, 0.3f * i).gameObject;
            e.shootPos[i] = Make("ShootPos" + i, e.weapon[i].transform, -0.3f, 0).transform;
        }
        e.projectileNum = projectileNum;
        e.isRider = rider;
        // Only riders move left on their own, at speed 3.
        e.leftSpeed = rider ? 3 : 0;
        e.isGiant = giant;
        e.reflectionDamagable = reflect;
        e.reflectionDamage = 15;
        // kind: move speed, health, evolution points, gold, meat pieces, damage
        float[] s = kind == "NormalEnemy" ? new[] { 2f, 15, 4, 2, 2, 15 }
            : kind == "FatEnemy" ? new[] { 1f, 25, 5, 3, 3, 15 }
            : kind == "DogEnemy" ? new[] { 4f, 10, 2, 2, 2, 15 }
            : new[] { 0f, 40, 8, 5, 4, 25 };
        // The table's columns map, in order, to moveSpeed, recoverHealthAmount, increaseExpAmount,
        // dropGold, meatNumber and damage. Any kind other than the first three gets the last row.
        // For example, FatEnemy moves at 1, gives 25 and 5 exp, drops 3 gold and 3 meat, and deals
        // 15.
        e.moveSpeed = s[0];
        e.recoverHealthAmount = s[1];
        e.increaseExpAmount = s[2];
        e.dropGold = s[3];
        e.meatNumber = (int)s[4];
        e.damage = s[5];
        // Normal and dog enemies drop small meat, and fat and giant ones do not.
        e.smallMeat = kind == "NormalEnemy" || kind == "DogEnemy";
        // The variant is cached only once it is complete, so a later call with the same key
        // returns this finished object.
        enemyVariants[key] = go;
        return go;
    }
}
