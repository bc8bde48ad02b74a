/*
 * Spawns enemies, obstacles, supply boxes and coins at the points in spawnRight as
 * GameManager.distance grows. Start builds one ObjSpawn enumerator for each distance band of each
 * kind. Each enumerator fixes a prefab index range, a spawn point range, a rate and the band's
 * bounds. StartSpawnObject starts the coin and box loops, and for each kind it waits until
 * distance reaches that kind's first threshold. It then calls the kind's SpawnSetting method by
 * name through Invoke, which starts the enumerator for the band holding the current distance. When
 * a band's loop ends it invokes the same method again, so control hops from band to band as
 * distance grows.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Spawner : MonoBehaviour
{
    /// <summary>
    /// There is one slot per distance band for each kind. Start fills only as many slots as the
    /// kind has bands: eight for normal, fat and tank, seven for dog, six for giant, air support,
    /// wire and spikeball, and five for rocket. The other slots stay null. The enumerators are
    /// created but do not run until a SpawnSetting method passes one to StartCoroutine.
    /// </summary>
    private IEnumerator[] normalEnemyCor = new IEnumerator[15];
    private IEnumerator[] fatEnemyCor = new IEnumerator[12];
    private IEnumerator[] dogEnemyCor = new IEnumerator[10];
    private IEnumerator[] giantEnemyCor = new IEnumerator[10];
    private IEnumerator[] rocketCor = new IEnumerator[5];
    private IEnumerator[] tankCor = new IEnumerator[9];
    private IEnumerator[] airSupportCor = new IEnumerator[6];
    private IEnumerator[] wireCor = new IEnumerator[6];
    private IEnumerator[] spikeballCor = new IEnumerator[6];

    /// <summary>
    /// These are the prefab pools for each kind. ObjSpawn picks an element by index, so each array
    /// must be long enough for the highest prefab index Start gives its kind. For example,
    /// normalEnemy and fatEnemy need index 22 and giantEnemy needs index 7.
    /// </summary>
    public GameObject[] normalEnemy;
    public GameObject[] fatEnemy;
    public GameObject[] dogEnemy;
    public GameObject[] giantEnemy;
    public GameObject[] rocket;
    public GameObject[] tank;
    public GameObject[] airSupport;
    public GameObject[] wire;
    public GameObject[] spikeball;
    /// <summary>
    /// These spawn points are shared by all kinds. Enemies, boxes and coins use indices 0 to 10,
    /// rockets and tanks 2 to 8, spikeballs 2 to 7, wires 1 to 9, and air support only index 12.
    /// The array therefore needs at least 13 entries.
    /// </summary>
    public Transform[] spawnRight;

    /// <summary>
    /// Each entry is the base delay for the band with the same index. ObjSpawn multiplies it by a
    /// random factor from 0.5 to 1.5 and counts it in speed-scaled time, not in plain seconds.
    /// </summary>
    public float[] normalEnemySpawnRate;
    public float[] fatEnemySpawnRate;
    public float[] dogEnemySpawnRate;
    public float[] giantEnemySpawnRate;
    public float[] rocketSpawnRate;
    public float[] tankSpawnRate;
    public float[] airSupportSpawnRate;
    public float[] wireSpawnRate;
    public float[] spikeballSpawnRate;

    /// <summary>
    /// These are band bounds in GameManager.distance units. Band i covers entry i up to but not
    /// including entry i+1, so the entries must rise. Entry 0 is also the distance at which the
    /// kind first starts. Start reads one more entry than there are bands, for example nine for
    /// normalEnemy.
    /// </summary>
    public float[] normalEnemySpawnDistance;
    public float[] fatEnemySpawnDistance;
    public float[] dogEnemySpawnDistance;
    public float[] giantEnemySpawnDistance;
    public float[] rocketSpawnDistance;
    public float[] tankSpawnDistance;
    public float[] airSupportSpawnDistance;
    public float[] wireSpawnDistance;
    public float[] spikeballSpawnDistance;

    /// <summary>
    /// This is tested once per box cycle against a fresh random value in 0 to 1, so 0.1 gives about
    /// one chance in ten each cycle.
    /// </summary>
    public float boxSpawnProbability = 0.1f;    //박스 스폰 확률
    public float boxSpawnWaitTime = 10f;        //박스 스폰 대기시간
    /// <summary>
    /// This scales the coin interval. Unlike the box wait, it is counted in speed-scaled time (see
    /// SpawnGold).
    /// </summary>
    public float coinDropTime = 2f;             //코인 드랍 시간



    /// <summary>
    /// Every spawn loop reads distance, gameOver, the box count, the gold-drop multiplier and the
    /// item flags from this manager.
    /// </summary>
    private GameManager gameManager;
    public GameObject box;

    void Awake()
    {
        // The manager is looked up by object name. GameObject.Find returns null when no active
        // object has that name, and GetComponent then throws, so an active object named
        // GameManager must exist when Awake runs.
        gameManager = GameObject.Find("GameManager").GetComponent<GameManager>();
    }


    /// <summary>
    /// Every band enumerator is created up front. Each call only builds the iterator; none of
    /// ObjSpawn's body runs until the iterator is handed to StartCoroutine, so distance is not read
    /// here. The arguments are the prefab index range (inclusive), the spawn point range (end
    /// exclusive), the band's rate, its lower and upper distance, and the method to invoke when the
    /// band ends. Any rate or distance array shorter than the indices used here throws
    /// IndexOutOfRangeException.
    /// </summary>
    void Start()
    {
        //적 생성
        normalEnemyCor[0] = ObjSpawn(normalEnemy, 0, 0, 0, 11, normalEnemySpawnRate[0], normalEnemySpawnDistance[0], normalEnemySpawnDistance[1], "normalEnemySpawnSetting");
        // Later bands widen the prefab range. For example, band 2 draws from normalEnemy[3] to
        // normalEnemy[7], and bands 5 to 7 draw from index 14 to 22.
        normalEnemyCor[1] = ObjSpawn(normalEnemy, 0, 2, 0, 11, normalEnemySpawnRate[1], normalEnemySpawnDistance[1], normalEnemySpawnDistance[2], "normalEnemySpawnSetting");
        normalEnemyCor[2] = ObjSpawn(normalEnemy, 3, 7, 0, 11, normalEnemySpawnRate[2], normalEnemySpawnDistance[2], normalEnemySpawnDistance[3], "normalEnemySpawnSetting");
        normalEnemyCor[3] = ObjSpawn(normalEnemy, 8, 13, 0, 11, normalEnemySpawnRate[3], normalEnemySpawnDistance[3], normalEnemySpawnDistance[4], "normalEnemySpawnSetting");
        normalEnemyCor[4] = ObjSpawn(normalEnemy, 14, 19, 0, 11, normalEnemySpawnRate[4], normalEnemySpawnDistance[4], normalEnemySpawnDistance[5], "normalEnemySpawnSetting");
        normalEnemyCor[5] = ObjSpawn(normalEnemy, 14, 22, 0, 11, normalEnemySpawnRate[5], normalEnemySpawnDistance[5], normalEnemySpawnDistance[6], "normalEnemySpawnSetting");
        normalEnemyCor[6] = ObjSpawn(normalEnemy, 14, 22, 0, 11, normalEnemySpawnRate[6], normalEnemySpawnDistance[6], normalEnemySpawnDistance[7], "normalEnemySpawnSetting");
        normalEnemyCor[7] = ObjSpawn(normalEnemy, 14, 22, 0, 11, normalEnemySpawnRate[7], normalEnemySpawnDistance[7], normalEnemySpawnDistance[8], "normalEnemySpawnSetting");

        fatEnemyCor[0] = ObjSpawn(fatEnemy, 0, 0, 0, 11, fatEnemySpawnRate[0], fatEnemySpawnDistance[0], fatEnemySpawnDistance[1], "fatEnemySpawnSetting");
        fatEnemyCor[1] = ObjSpawn(fatEnemy, 0, 2, 0, 11, fatEnemySpawnRate[1], fatEnemySpawnDistance[1], fatEnemySpawnDistance[2], "fatEnemySpawnSetting");
        fatEnemyCor[2] = ObjSpawn(fatEnemy, 3, 7, 0, 11, fatEnemySpawnRate[2], fatEnemySpawnDistance[2], fatEnemySpawnDistance[3], "fatEnemySpawnSetting");
        fatEnemyCor[3] = ObjSpawn(fatEnemy, 8, 13, 0, 11, fatEnemySpawnRate[3], fatEnemySpawnDistance[3], fatEnemySpawnDistance[4], "fatEnemySpawnSetting");
        fatEnemyCor[4] = ObjSpawn(fatEnemy, 14, 19, 0, 11, fatEnemySpawnRate[4], fatEnemySpawnDistance[4], fatEnemySpawnDistance[5], "fatEnemySpawnSetting");
        fatEnemyCor[5] = ObjSpawn(fatEnemy, 14, 22, 0, 11, fatEnemySpawnRate[5], fatEnemySpawnDistance[5], fatEnemySpawnDistance[6], "fatEnemySpawnSetting");
        fatEnemyCor[6] = ObjSpawn(fatEnemy, 14, 22, 0, 11, fatEnemySpawnRate[6], fatEnemySpawnDistance[6], fatEnemySpawnDistance[7], "fatEnemySpawnSetting");
        fatEnemyCor[7] = ObjSpawn(fatEnemy, 14, 22, 0, 11, fatEnemySpawnRate[7], fatEnemySpawnDistance[7], fatEnemySpawnDistance[8], "fatEnemySpawnSetting");

        dogEnemyCor[0] = ObjSpawn(dogEnemy, 0, 0, 0, 11, dogEnemySpawnRate[0], dogEnemySpawnDistance[0], dogEnemySpawnDistance[1], "dogEnemySpawnSetting");
        // Dog bands start at prefab 1, and from band 4 on they settle on prefabs 2 to 3.
        dogEnemyCor[1] = ObjSpawn(dogEnemy, 1, 1, 0, 11, dogEnemySpawnRate[1], dogEnemySpawnDistance[1], dogEnemySpawnDistance[2], "dogEnemySpawnSetting");
        dogEnemyCor[2] = ObjSpawn(dogEnemy, 1, 2, 0, 11, dogEnemySpawnRate[2], dogEnemySpawnDistance[2], dogEnemySpawnDistance[3], "dogEnemySpawnSetting");
        dogEnemyCor[3] = ObjSpawn(dogEnemy, 1, 3, 0, 11, dogEnemySpawnRate[3], dogEnemySpawnDistance[3], dogEnemySpawnDistance[4], "dogEnemySpawnSetting");
        dogEnemyCor[4] = ObjSpawn(dogEnemy, 2, 3, 0, 11, dogEnemySpawnRate[4], dogEnemySpawnDistance[4], dogEnemySpawnDistance[5], "dogEnemySpawnSetting");
        dogEnemyCor[5] = ObjSpawn(dogEnemy, 2, 3, 0, 11, dogEnemySpawnRate[5], dogEnemySpawnDistance[5], dogEnemySpawnDistance[6], "dogEnemySpawnSetting");
        dogEnemyCor[6] = ObjSpawn(dogEnemy, 2, 3, 0, 11, dogEnemySpawnRate[6], dogEnemySpawnDistance[6], dogEnemySpawnDistance[7], "dogEnemySpawnSetting");

        giantEnemyCor[0] = ObjSpawn(giantEnemy, 0, 0, 0, 11, giantEnemySpawnRate[0], giantEnemySpawnDistance[0], giantEnemySpawnDistance[1], "giantEnemySpawnSetting");
        // Giant bands move from prefab 0 alone up to prefabs 5 to 7 by band 4.
        giantEnemyCor[1] = ObjSpawn(giantEnemy, 1, 3, 0, 11, giantEnemySpawnRate[1], giantEnemySpawnDistance[1], giantEnemySpawnDistance[2], "giantEnemySpawnSetting");
        giantEnemyCor[2] = ObjSpawn(giantEnemy, 4, 5, 0, 11, giantEnemySpawnRate[2], giantEnemySpawnDistance[2], giantEnemySpawnDistance[3], "giantEnemySpawnSetting");
        giantEnemyCor[3] = ObjSpawn(giantEnemy, 4, 7, 0, 11, giantEnemySpawnRate[3], giantEnemySpawnDistance[3], giantEnemySpawnDistance[4], "giantEnemySpawnSetting");
        giantEnemyCor[4] = ObjSpawn(giantEnemy, 5, 7, 0, 11, giantEnemySpawnRate[4], giantEnemySpawnDistance[4], giantEnemySpawnDistance[5], "giantEnemySpawnSetting");
        giantEnemyCor[5] = ObjSpawn(giantEnemy, 5, 7, 0, 11, giantEnemySpawnRate[5], giantEnemySpawnDistance[5], giantEnemySpawnDistance[6], "giantEnemySpawnSetting");

        //장애물 생성
        rocketCor[0] = ObjSpawn(rocket, 0, 2, 2, 9, rocketSpawnRate[0], rocketSpawnDistance[0], rocketSpawnDistance[1], "rocketSpawnSetting");
        rocketCor[1] = ObjSpawn(rocket, 0, 2, 2, 9, rocketSpawnRate[1], rocketSpawnDistance[1], rocketSpawnDistance[2], "rocketSpawnSetting");
        rocketCor[2] = ObjSpawn(rocket, 0, 2, 2, 9, rocketSpawnRate[2], rocketSpawnDistance[2], rocketSpawnDistance[3], "rocketSpawnSetting");
        rocketCor[3] = ObjSpawn(rocket, 0, 2, 2, 9, rocketSpawnRate[3], rocketSpawnDistance[3], rocketSpawnDistance[4], "rocketSpawnSetting");
        rocketCor[4] = ObjSpawn(rocket, 0, 2, 2, 9, rocketSpawnRate[4], rocketSpawnDistance[4], rocketSpawnDistance[5], "rocketSpawnSetting");

        tankCor[0] = ObjSpawn(tank, 0, 0, 2, 9, tankSpawnRate[0], tankSpawnDistance[0], tankSpawnDistance[1], "tankSpawnSetting");
        tankCor[1] = ObjSpawn(tank, 0, 0, 2, 9, tankSpawnRate[1], tankSpawnDistance[1], tankSpawnDistance[2], "tankSpawnSetting");
        tankCor[2] = ObjSpawn(tank, 0, 0, 2, 9, tankSpawnRate[2], tankSpawnDistance[2], tankSpawnDistance[3], "tankSpawnSetting");
        tankCor[3] = ObjSpawn(tank, 0, 0, 2, 9, tankSpawnRate[3], tankSpawnDistance[3], tankSpawnDistance[4], "tankSpawnSetting");
        tankCor[4] = ObjSpawn(tank, 0, 0, 2, 9, tankSpawnRate[4], tankSpawnDistance[4], tankSpawnDistance[5], "tankSpawnSetting");
        tankCor[5] = ObjSpawn(tank, 0, 0, 2, 9, tankSpawnRate[5], tankSpawnDistance[5], tankSpawnDistance[6], "tankSpawnSetting");
        tankCor[6] = ObjSpawn(tank, 0, 0, 2, 9, tankSpawnRate[6], tankSpawnDistance[6], tankSpawnDistance[7], "tankSpawnSetting");
        tankCor[7] = ObjSpawn(tank, 0, 0, 2, 9, tankSpawnRate[7], tankSpawnDistance[7], tankSpawnDistance[8], "tankSpawnSetting");

        // Unity's integer Random.Range returns min when both bounds are equal, so (12, 12) places
        // every air support at spawnRight[12].
        airSupportCor[0] = ObjSpawn(airSupport, 0, 0, 12, 12, airSupportSpawnRate[0], airSupportSpawnDistance[0], airSupportSpawnDistance[1], "airSupportSpawnSetting");
        airSupportCor[1] = ObjSpawn(airSupport, 0, 0, 12, 12, airSupportSpawnRate[1], airSupportSpawnDistance[1], airSupportSpawnDistance[2], "airSupportSpawnSetting");
        airSupportCor[2] = ObjSpawn(airSupport, 0, 0, 12, 12, airSupportSpawnRate[2], airSupportSpawnDistance[2], airSupportSpawnDistance[3], "airSupportSpawnSetting");
        airSupportCor[3] = ObjSpawn(airSupport, 0, 0, 12, 12, airSupportSpawnRate[3], airSupportSpawnDistance[3], airSupportSpawnDistance[4], "airSupportSpawnSetting");
        airSupportCor[4] = ObjSpawn(airSupport, 0, 0, 12, 12, airSupportSpawnRate[4], airSupportSpawnDistance[4], airSupportSpawnDistance[5], "airSupportSpawnSetting");
        airSupportCor[5] = ObjSpawn(airSupport, 0, 0, 12, 12, airSupportSpawnRate[5], airSupportSpawnDistance[5], airSupportSpawnDistance[6], "airSupportSpawnSetting");

        wireCor[0] = ObjSpawn(wire, 0, 0, 1, 10, wireSpawnRate[0], wireSpawnDistance[0], wireSpawnDistance[1], "wireSpawnSetting");
        wireCor[1] = ObjSpawn(wire, 0, 0, 1, 10, wireSpawnRate[1], wireSpawnDistance[1], wireSpawnDistance[2], "wireSpawnSetting");
        wireCor[2] = ObjSpawn(wire, 0, 0, 1, 10, wireSpawnRate[2], wireSpawnDistance[2], wireSpawnDistance[3], "wireSpawnSetting");
        wireCor[3] = ObjSpawn(wire, 0, 0, 1, 10, wireSpawnRate[3], wireSpawnDistance[3], wireSpawnDistance[4], "wireSpawnSetting");
        wireCor[4] = ObjSpawn(wire, 0, 0, 1, 10, wireSpawnRate[4], wireSpawnDistance[4], wireSpawnDistance[5], "wireSpawnSetting");
        wireCor[5] = ObjSpawn(wire, 0, 0, 1, 10, wireSpawnRate[5], wireSpawnDistance[5], wireSpawnDistance[6], "wireSpawnSetting");

        spikeballCor[0] = ObjSpawn(spikeball, 0, 0, 2, 8, spikeballSpawnRate[0], spikeballSpawnDistance[0], spikeballSpawnDistance[1], "spikeballSpawnSetting");
        spikeballCor[1] = ObjSpawn(spikeball, 0, 0, 2, 8, spikeballSpawnRate[1], spikeballSpawnDistance[1], spikeballSpawnDistance[2], "spikeballSpawnSetting");
        spikeballCor[2] = ObjSpawn(spikeball, 0, 0, 2, 8, spikeballSpawnRate[2], spikeballSpawnDistance[2], spikeballSpawnDistance[3], "spikeballSpawnSetting");
        spikeballCor[3] = ObjSpawn(spikeball, 0, 0, 2, 8, spikeballSpawnRate[3], spikeballSpawnDistance[3], spikeballSpawnDistance[4], "spikeballSpawnSetting");
        spikeballCor[4] = ObjSpawn(spikeball, 0, 0, 2, 8, spikeballSpawnRate[4], spikeballSpawnDistance[4], spikeballSpawnDistance[5], "spikeballSpawnSetting");
        spikeballCor[5] = ObjSpawn(spikeball, 0, 0, 2, 8, spikeballSpawnRate[5], spikeballSpawnDistance[5], spikeballSpawnDistance[6], "spikeballSpawnSetting");
    }

    /// <summary>
    /// This is the outside entry point that begins a run's spawning, and it does nothing once
    /// gameOver is set. Each call starts a fresh set of coroutines, so calling it twice runs two
    /// coin loops and two waiters per kind.
    /// </summary>
    public void StartSpawnObject()
    {
        if (gameManager.gameOver) return;

        // Box spawning is all or nothing per call. With a 35% chance the SpawnBox loop starts;
        // otherwise no box appears unless StartSpawnObject is called again.
        if (Random.Range(0f, 1f) < 0.35f) { StartCoroutine(SpawnBox(boxSpawnProbability)); } //35% 확률로 상자 생성
        // Coins start at once and are not tied to any distance band.
        StartCoroutine(SpawnGold());

        // There is one waiter per kind. Each holds back until distance reaches that kind's entry
        // 0, so kinds can join the run at different distances.
        StartCoroutine(InitSpawnCoroutine(normalEnemySpawnDistance[0], "normalEnemySpawnSetting"));        
        StartCoroutine(InitSpawnCoroutine(fatEnemySpawnDistance[0], "fatEnemySpawnSetting"));        
        StartCoroutine(InitSpawnCoroutine(dogEnemySpawnDistance[0], "dogEnemySpawnSetting"));       
        StartCoroutine(InitSpawnCoroutine(giantEnemySpawnDistance[0], "giantEnemySpawnSetting"));
        StartCoroutine(InitSpawnCoroutine(rocketSpawnDistance[0], "rocketSpawnSetting"));
        StartCoroutine(InitSpawnCoroutine(tankSpawnDistance[0], "tankSpawnSetting"));
        StartCoroutine(InitSpawnCoroutine(airSupportSpawnDistance[0], "airSupportSpawnSetting"));
        StartCoroutine(InitSpawnCoroutine(wireSpawnDistance[0], "wireSpawnSetting"));
        StartCoroutine(InitSpawnCoroutine(spikeballSpawnDistance[0], "spikeballSpawnSetting"));
    }

    /// <summary>
    /// This polls every 0.5 s rather than every frame, so a kind can start up to half a second
    /// after its threshold is crossed. Invoke finds the private method by its name string, so the
    /// string must match a SpawnSetting method name exactly.
    /// </summary>
    IEnumerator InitSpawnCoroutine(float startDistance, string functionName)
    {
        while (gameManager.distance < startDistance) { yield return new WaitForSeconds(0.5f); }

        Invoke(functionName, 0f);
    }

    /// <summary>
    /// The bands are tested in order and the first band containing the current distance has its
    /// enumerator started. For example, with distances 0, 100, 300 and so on, a distance of 150
    /// fails the first test, passes the second, and band 1 runs. If the distance is outside every
    /// band, for example at or beyond entry 8, band 0's enumerator is started.
    /// </summary>
    private void normalEnemySpawnSetting()
    {
        Debug.Log(gameManager.distance + "normalEnemyspawn");
        if (gameManager.distance >= normalEnemySpawnDistance[0] && gameManager.distance < normalEnemySpawnDistance[1])  { StartCoroutine(normalEnemyCor[0]); }
        else if (gameManager.distance >= normalEnemySpawnDistance[1] && gameManager.distance < normalEnemySpawnDistance[2])  { StartCoroutine(normalEnemyCor[1]); }      
        else if (gameManager.distance >= normalEnemySpawnDistance[2] && gameManager.distance < normalEnemySpawnDistance[3])  { StartCoroutine(normalEnemyCor[2]); }     
        else if (gameManager.distance >= normalEnemySpawnDistance[3] && gameManager.distance < normalEnemySpawnDistance[4]) { StartCoroutine(normalEnemyCor[3]); }       
        else if (gameManager.distance >= normalEnemySpawnDistance[4] && gameManager.distance < normalEnemySpawnDistance[5])  { StartCoroutine(normalEnemyCor[4]); }
        else if (gameManager.distance >= normalEnemySpawnDistance[5] && gameManager.distance < normalEnemySpawnDistance[6]) { StartCoroutine(normalEnemyCor[5]); }
        else if (gameManager.distance >= normalEnemySpawnDistance[6] && gameManager.distance < normalEnemySpawnDistance[7]) { StartCoroutine(normalEnemyCor[6]); }
        else if (gameManager.distance >= normalEnemySpawnDistance[7] && gameManager.distance < normalEnemySpawnDistance[8]) { StartCoroutine(normalEnemyCor[7]); }
        else StartCoroutine(normalEnemyCor[0]);
    }

    /// <summary>
    /// This uses the same band lookup as the normal enemies, over the eight fat bands bounded by
    /// fatEnemySpawnDistance[0] to [8].
    /// </summary>
    private void fatEnemySpawnSetting()
    {
        if (gameManager.distance >= fatEnemySpawnDistance[0]  && gameManager.distance < fatEnemySpawnDistance[1])  { StartCoroutine(fatEnemyCor[0]); }
        else if (gameManager.distance >= fatEnemySpawnDistance[1] && gameManager.distance < fatEnemySpawnDistance[2])  { StartCoroutine(fatEnemyCor[1]); }
        else if (gameManager.distance >= fatEnemySpawnDistance[2] && gameManager.distance < fatEnemySpawnDistance[3])  { StartCoroutine(fatEnemyCor[2]); }     
        else if (gameManager.distance >= fatEnemySpawnDistance[3] && gameManager.distance < fatEnemySpawnDistance[4])  { StartCoroutine(fatEnemyCor[3]); }       
        else if (gameManager.distance >= fatEnemySpawnDistance[4] && gameManager.distance < fatEnemySpawnDistance[5])  { StartCoroutine(fatEnemyCor[4]); }
        else if (gameManager.distance >= fatEnemySpawnDistance[5] && gameManager.distance < fatEnemySpawnDistance[6])  { StartCoroutine(fatEnemyCor[5]); }
        else if (gameManager.distance >= fatEnemySpawnDistance[6] && gameManager.distance < fatEnemySpawnDistance[7])  { StartCoroutine(fatEnemyCor[6]); }
        else if (gameManager.distance >= fatEnemySpawnDistance[7] && gameManager.distance < fatEnemySpawnDistance[8])  { StartCoroutine(fatEnemyCor[7]); }
        else StartCoroutine(fatEnemyCor[0]);
    }

    /// <summary>
    /// This uses the same lookup over seven dog bands, so dogEnemySpawnDistance needs at least
    /// eight entries.
    /// </summary>
    private void dogEnemySpawnSetting()
    {
        Debug.Log("dogspawn");
        if (gameManager.distance >= dogEnemySpawnDistance[0] && gameManager.distance < dogEnemySpawnDistance[1])  { StartCoroutine(dogEnemyCor[0]); }
        else if (gameManager.distance >= dogEnemySpawnDistance[1] && gameManager.distance < dogEnemySpawnDistance[2])  { StartCoroutine(dogEnemyCor[1]); }
        else if (gameManager.distance >= dogEnemySpawnDistance[2] && gameManager.distance < dogEnemySpawnDistance[3])  { StartCoroutine(dogEnemyCor[2]); }
        else if (gameManager.distance >= dogEnemySpawnDistance[3] && gameManager.distance < dogEnemySpawnDistance[4])  { StartCoroutine(dogEnemyCor[3]); }
        else if (gameManager.distance >= dogEnemySpawnDistance[4] && gameManager.distance < dogEnemySpawnDistance[5])  { StartCoroutine(dogEnemyCor[4]); }
        else if (gameManager.distance >= dogEnemySpawnDistance[5] && gameManager.distance < dogEnemySpawnDistance[6])  { StartCoroutine(dogEnemyCor[5]); }
        else if (gameManager.distance >= dogEnemySpawnDistance[6] && gameManager.distance < dogEnemySpawnDistance[7])  { StartCoroutine(dogEnemyCor[6]); }
        else StartCoroutine(dogEnemyCor[0]);
    }

    /// <summary>
    /// This uses the same lookup over six giant bands bounded by giantEnemySpawnDistance[0] to [6].
    /// </summary>
    private void giantEnemySpawnSetting()
    {
        if (gameManager.distance >= giantEnemySpawnDistance[0] && gameManager.distance < giantEnemySpawnDistance[1])  { StartCoroutine(giantEnemyCor[0]); }
        else if (gameManager.distance >= giantEnemySpawnDistance[1] && gameManager.distance < giantEnemySpawnDistance[2])  { StartCoroutine(giantEnemyCor[1]); }
        else if (gameManager.distance >= giantEnemySpawnDistance[2] && gameManager.distance < giantEnemySpawnDistance[3])  { StartCoroutine(giantEnemyCor[2]); }
        else if (gameManager.distance >= giantEnemySpawnDistance[3] && gameManager.distance < giantEnemySpawnDistance[4])  { StartCoroutine(giantEnemyCor[3]); }
        else if (gameManager.distance >= giantEnemySpawnDistance[4] && gameManager.distance < giantEnemySpawnDistance[5])  { StartCoroutine(giantEnemyCor[4]); }
        else if (gameManager.distance >= giantEnemySpawnDistance[5] && gameManager.distance < giantEnemySpawnDistance[6])  { StartCoroutine(giantEnemyCor[5]); }
        else StartCoroutine(giantEnemyCor[0]);
    }

    /// <summary>
    /// This uses the same lookup over five rocket bands, so rocketSpawnDistance needs at least six
    /// entries.
    /// </summary>
    private void rocketSpawnSetting()
    {
        if (gameManager.distance >= rocketSpawnDistance[0] && gameManager.distance < rocketSpawnDistance[1])  { StartCoroutine(rocketCor[0]); }
        else if (gameManager.distance >= rocketSpawnDistance[1] && gameManager.distance < rocketSpawnDistance[2])  { StartCoroutine(rocketCor[1]); }
        else if (gameManager.distance >= rocketSpawnDistance[2] && gameManager.distance < rocketSpawnDistance[3])  { StartCoroutine(rocketCor[2]); }
        else if (gameManager.distance >= rocketSpawnDistance[3] && gameManager.distance < rocketSpawnDistance[4])  { StartCoroutine(rocketCor[3]); }
        else if (gameManager.distance >= rocketSpawnDistance[4] && gameManager.distance < rocketSpawnDistance[5])  { StartCoroutine(rocketCor[4]); }
        else StartCoroutine(rocketCor[0]);
    }

    /// <summary>
    /// This uses the same lookup over eight tank bands bounded by tankSpawnDistance[0] to [8].
    /// </summary>
    private void tankSpawnSetting()
    {
        if (gameManager.distance >= tankSpawnDistance[0] && gameManager.distance < tankSpawnDistance[1])  { StartCoroutine(tankCor[0]); }
        else if (gameManager.distance >= tankSpawnDistance[1] && gameManager.distance < tankSpawnDistance[2])  { StartCoroutine(tankCor[1]); }
        else if (gameManager.distance >= tankSpawnDistance[2] && gameManager.distance < tankSpawnDistance[3])  { StartCoroutine(tankCor[2]); }
        else if (gameManager.distance >= tankSpawnDistance[3] && gameManager.distance < tankSpawnDistance[4])  { StartCoroutine(tankCor[3]); }
        else if (gameManager.distance >= tankSpawnDistance[4] && gameManager.distance < tankSpawnDistance[5])  { StartCoroutine(tankCor[4]); }
        else if (gameManager.distance >= tankSpawnDistance[5] && gameManager.distance < tankSpawnDistance[6])  { StartCoroutine(tankCor[5]); }
        else if (gameManager.distance >= tankSpawnDistance[6] && gameManager.distance < tankSpawnDistance[7])  { StartCoroutine(tankCor[6]); }
        else if (gameManager.distance >= tankSpawnDistance[7] && gameManager.distance < tankSpawnDistance[8])  { StartCoroutine(tankCor[7]); }
        else StartCoroutine(tankCor[0]);
    }

    /// <summary>
    /// This uses the same lookup over six air support bands bounded by airSupportSpawnDistance[0]
    /// to [6].
    /// </summary>
    private void airSupportSpawnSetting()
    {
        if (gameManager.distance >= airSupportSpawnDistance[0] && gameManager.distance < airSupportSpawnDistance[1])  { StartCoroutine(airSupportCor[0]); }
        else if (gameManager.distance >= airSupportSpawnDistance[1] && gameManager.distance < airSupportSpawnDistance[2])  { StartCoroutine(airSupportCor[1]); }
        else if (gameManager.distance >= airSupportSpawnDistance[2] && gameManager.distance < airSupportSpawnDistance[3])  { StartCoroutine(airSupportCor[2]); }
        else if (gameManager.distance >= airSupportSpawnDistance[3] && gameManager.distance < airSupportSpawnDistance[4])  { StartCoroutine(airSupportCor[3]); }
        else if (gameManager.distance >= airSupportSpawnDistance[4] && gameManager.distance < airSupportSpawnDistance[5])  { StartCoroutine(airSupportCor[4]); }
        else if (gameManager.distance >= airSupportSpawnDistance[5] && gameManager.distance < airSupportSpawnDistance[6])  { StartCoroutine(airSupportCor[5]); }
        else StartCoroutine(airSupportCor[0]);
    }

    /// <summary>
    /// This uses the same lookup over six wire bands bounded by wireSpawnDistance[0] to [6].
    /// </summary>
    private void wireSpawnSetting()
    {
        if (gameManager.distance >= wireSpawnDistance[0] && gameManager.distance < wireSpawnDistance[1])  { StartCoroutine(wireCor[0]); }
        else if (gameManager.distance >= wireSpawnDistance[1] && gameManager.distance < wireSpawnDistance[2])  { StartCoroutine(wireCor[1]); }
        else if (gameManager.distance >= wireSpawnDistance[2] && gameManager.distance < wireSpawnDistance[3])  { StartCoroutine(wireCor[2]); }
        else if (gameManager.distance >= wireSpawnDistance[3] && gameManager.distance < wireSpawnDistance[4])  { StartCoroutine(wireCor[3]); }
        else if (gameManager.distance >= wireSpawnDistance[4] && gameManager.distance < wireSpawnDistance[5])  { StartCoroutine(wireCor[4]); }
        else if (gameManager.distance >= wireSpawnDistance[5] && gameManager.distance < wireSpawnDistance[6])  { StartCoroutine(wireCor[5]); }
        else StartCoroutine(wireCor[0]);
    }

    /// <summary>
    /// This uses the same lookup over six spikeball bands bounded by spikeballSpawnDistance[0] to
    /// [6].
    /// </summary>
    private void spikeballSpawnSetting()
    {
        if (gameManager.distance >= spikeballSpawnDistance[0] && gameManager.distance < spikeballSpawnDistance[1])  { StartCoroutine(spikeballCor[0]); }
        else if (gameManager.distance >= spikeballSpawnDistance[1] && gameManager.distance < spikeballSpawnDistance[2])  { StartCoroutine(spikeballCor[1]); }
        else if (gameManager.distance >= spikeballSpawnDistance[2] && gameManager.distance < spikeballSpawnDistance[3])  { StartCoroutine(spikeballCor[2]); }
        else if (gameManager.distance >= spikeballSpawnDistance[3] && gameManager.distance < spikeballSpawnDistance[4])  { StartCoroutine(spikeballCor[3]); }
        else if (gameManager.distance >= spikeballSpawnDistance[4] && gameManager.distance < spikeballSpawnDistance[5])  { StartCoroutine(spikeballCor[4]); }
        else if (gameManager.distance >= spikeballSpawnDistance[5] && gameManager.distance < spikeballSpawnDistance[6])  { StartCoroutine(spikeballCor[5]); }
        else StartCoroutine(spikeballCor[0]);
    }

    /// <summary>
    /// This runs one band. While distance stays from spawnStartDistance up to but not including
    /// spawnEndDistance, it waits, picks a prefab and a point, and instantiates. Distance is tested
    /// only at the top of each pass, so an object whose wait is already under way still spawns
    /// after distance leaves the band. When the loop exits, it schedules functionName one second
    /// later, and that method starts the enumerator for whatever band the distance is then in.
    /// </summary>
    IEnumerator ObjSpawn(GameObject[] spawnObj, int ObjStartNum, int ObjEndNum, int spawnStartNum, int spawnEndNum, float spawnRate, float spawnStartDistance, float spawnEndDistance, string functionName)
    {
        while (gameManager.distance >= spawnStartDistance && gameManager.distance < spawnEndDistance)
        {
            float spawnTimer = 0f;
            // Each gap is randomised to between 50% and 150% of spawnRate.
            float RandomSpawntime = Random.Range(0.5f, 1.5f);

            // The timer grows by 0.1 × playerMoveSpeed every 0.1 s, so gaps shrink as speed rises.
            // For example, spawnRate 2 with a factor of 1.0 gives a target of 2, which takes 20
            // ticks (2 s) at speed 1 and 10 ticks (1 s) at speed 2. At speed 0 the timer never
            // advances and this band stops spawning.
            while (spawnTimer < RandomSpawntime * spawnRate)
            {
                spawnTimer += 0.1f * GameManager.playerMoveSpeed;
                yield return new WaitForSeconds(0.1f);
            }

            // Integer Random.Range excludes its max, so ObjEndNum + 1 makes the prefab range
            // inclusive: (3, 7) picks 3 through 7.
            int randomObj = Random.Range(ObjStartNum, ObjEndNum + 1);
            // Here the max stays exclusive, so (0, 11) picks points 0 through 10 and (2, 9) picks
            // 2 through 8.
            int randomSpawn = Random.Range(spawnStartNum, spawnEndNum);
            // Each object is a new instance placed with no rotation, and this class keeps no
            // reference to it.
            Instantiate(spawnObj[randomObj], spawnRight[randomSpawn].position, Quaternion.identity);
        }

        // After a 1 s pause, control returns by name to the band selector.
        Invoke(functionName, 1f);
    }


    /// <summary>
    /// This loops only while DataManager.Instance.tutorial[0] is true. The flag is read before each
    /// cycle, so once it reads false the loop ends and no box spawns until StartSpawnObject starts
    /// another loop.
    /// </summary>
    IEnumerator SpawnBox(float boxProbability)
    {
        while (DataManager.Instance.tutorial[0]) //튜토리얼 진행중에는 상자 생성 X
        {
            float timer = 0;

            // The wait counts plain seconds in 0.3 s steps and ignores playerMoveSpeed. With the
            // default of 10, 33 steps reach 9.9, so the check passes after 34 steps, about 10.2 s.
            while (timer < boxSpawnWaitTime) //지정 시간마다 생성
            {
                timer += 0.3f;
                yield return new WaitForSeconds(0.3f);
            }
            
            float rand = Random.Range(0f, 1f);

            // A box spawns only when getBoxNumber is zero or less and the roll falls below
            // boxProbability. A failed roll simply waits for another cycle.
            if (gameManager.getBoxNumber <= 0 && boxProbability > rand)
            {
                // Random.Range(0, 11) gives spawn points 0 to 10.
                int randomSpawn = Random.Range(0, 11);
                Instantiate(box, spawnRight[randomSpawn].position, Quaternion.identity);
            }
        }
    }

    /// <summary>
    /// This coin loop has no exit condition of its own and does not check gameOver. It keeps
    /// dropping coins until its coroutine is stopped, for example when this object is disabled or
    /// destroyed.
    /// </summary>
    IEnumerator SpawnGold()
    {
        while (true)
        {
            float timer = 0;
            // Each unit of multipleIncreaseGoldDropRate multiplies the gap by 0.53. With the
            // random factor at 1.0, a value of 0 keeps the factor at 1.0, a value of 1 gives 0.53,
            // and a value of 2 gives about 0.28.
            float randTime = Random.Range(0.1f, 1.9f) * Mathf.Pow(0.53f, gameManager.multipleIncreaseGoldDropRate);

            // This uses the same speed-scaled clock as ObjSpawn, in 0.05 s ticks. With a factor of
            // 1.0, a multiplier of 0 and coinDropTime 2, the target is 2, reached in 40 ticks (2
            // s) at speed 1. With a multiplier of 1 the target is 1.06, reached in 22 ticks (1.1
            // s).
            while (timer < randTime * coinDropTime)
            {
                timer += 0.05f * GameManager.playerMoveSpeed;
                yield return new WaitForSeconds(0.05f);
            }

            // Coins come from the shared pool and are reused rather than instantiated. When the
            // pool returns null, this drop is skipped and the loop waits for the next one.
            GameObject coin = ObjectPooler.current.GetPooledCoin();

            if (coin != null)
            {
                // Item flag 1 enlarges the coin to 1.5× scale. When the flag is off, the scale is
                // not set here, so the coin keeps whatever scale it already has.
                if (gameManager.consumableItemActivate[1])
                {
                    coin.transform.localScale = Vector3.one * 1.5f;
                }

                // Position and rotation are set before SetActive(true), so the coin is already at
                // one of points 0 to 10 when it becomes active.
                coin.transform.position = spawnRight[Random.Range(0, 11)].position;
                coin.transform.rotation = Quaternion.identity;
                coin.SetActive(true);
            }
        }
    }
}
