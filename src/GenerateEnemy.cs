/*
 * Spawns a wave of opponents the first time a collider tagged Player enters this trigger, one per
 * child transform, with delayTime between spawns. The per-enemy lists are read by child index, so
 * monsterIds, dirs, isPatrols and windows each need at least as many entries as there are
 * children. After the wave it plays a breaking-window sound if any window was shown, then destroys
 * itself.
 */
using UnityEngine;
using ZendaRa.StrategyGameKit;
using System.Collections;
using System.Collections.Generic;
using ZendaRa;

public class GenerateEnemy : MonoBehaviour
{
    public float delayTime = 0.5f;
    bool isStart = false;
    public List<string> monsterIds;
    public List<Transform> generatePos;
    public List<int> dirs;
    public List<bool> isPatrols;
    public List<GameObject> windows;
    void Start()
    {

    }

    void Update()
    {

    }
       
    IEnumerator StartGenerate(Collider2D collision)
    {
        if (!isStart && collision.tag == "Player" && generatePos != null)
        {
            // Disabling the collider first stops further enters from starting a second wave while
            // this one is still waiting between spawns.
            GetComponent<Collider2D>().enabled = false;
            int totalEnemy = transform.childCount;
            bool isHaveWindow = false;
            for (int i = 0; i < totalEnemy; ++i)
            {
                Character enemy = FightSceneManager.instance.CreateOpponent(monsterIds[i], transform.GetChild(i).position, 0, CharacterType.Opponent, 0);

                if(enemy.CharacterId == "1000")
                {
                    FightSceneView.Instance.BossMusic(2);
                }
                if (enemy.CharacterId == "1001")
                {
                    FightSceneView.Instance.BossMusic(1);
                }

                // A dirs entry of -1 flips the new enemy; any other value leaves its default
                // facing.
                if (dirs[i] == -1)
                {
                    enemy.SwitchDirection();
                }
                OpponentAI ai = enemy.GetComponent<OpponentAI>();
				if (ai != null) {
					enemy.GetComponent<OpponentAI> ().isPatrol = isPatrols [i];
				}
                // 生成玻璃
                if (windows[i] != null)
                {
                    Singleton<ParticleManager>.Instance.PlayEffect("Glass/Glass", windows[i].transform.position, null, 1, false);
                    windows[i].SetActive(true);
                    isHaveWindow = true;
                }
                yield return new WaitForSeconds(delayTime);
            }
            if (isHaveWindow)
            {
                ZendaRa.AudioManager.Instance.PlayTone("BrokenWindow");
            }
            isStart = true;
            Destroy(this.gameObject);
        }
    }
    void OnTriggerEnter2D(Collider2D collision)
    {
        StartCoroutine(StartGenerate(collision));
    }
}
