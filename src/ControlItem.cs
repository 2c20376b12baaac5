/*
 * Keeps pickup items spawned at random free points tagged Itemspawn. Awake gathers the points,
 * marks them all free and spawns up to numerodeitems, and it runs again on each level load. Each
 * item is named by its spawn index. When an item is picked up, recogido runs as a coroutine: it
 * reads that name back to free the slot, plays effects, destroys the item and spawns another after
 * a random delay.
 */
using Boo.Lang.Runtime;
using System;
using System.Collections;
using UnityEngine;
using UnityScript.Lang;

[System.Serializable]
public class ControlItem : MonoBehaviour
{
    public GameObject ItemPrefab;
    public int numerodeitems = 2;
    public GameObject[] listaspawn;
    private int numerodespawns;
    private UnityScript.Lang.Array posibleindexspawn = new UnityScript.Lang.Array(new System.Object[]{});
    public int minDelay = 1;
    public int maxDelay = 5;
    public GameObject efecto;
    public GameObject efex;

    public virtual void Awake()
    {
        listaspawn = GameObject.FindGameObjectsWithTag("Itemspawn");
        numerodespawns = listaspawn.Length;
        // Capped at the number of points, since each point holds at most one item.
        if (numerodeitems > numerodespawns)
        {
            numerodeitems = numerodespawns;
        }
        int c;
        c = default(int);
        for( c = 0; c < numerodespawns;
        ++c){
            posibleindexspawn[c] = true;
        }
        for( c = 0; c < numerodeitems;
        ++c){
            SpawnItem();
        }
    }

    public virtual void OnLevelWasLoaded(int level)
    {
        Awake();
    }

    public virtual void Update()
    {
        // Looked up by the name "Item" each frame until found; recogido plays its audio.
        if (!efex)
        {
            efex = GameObject.Find("Item");
        }
    }

    public virtual void SpawnItem()
    {
        // Integer Random.Range excludes the upper bound, so indices run from 0 to
        // numerodespawns-1. Draws repeat until a free slot comes up.
        int index = UnityEngine.Random.Range(0, numerodespawns);
        while(!RuntimeServices.ToBool(posibleindexspawn[index]))
        {
            index = UnityEngine.Random.Range(0, numerodespawns);
        }
        if (listaspawn[index])
        {
            Vector3 pos = listaspawn[index].transform.position;
            Quaternion rot = listaspawn[index].transform.rotation;
            GameObject item = (GameObject)Instantiate(ItemPrefab, pos, rot);
            item.transform.parent = listaspawn[index].transform;
            // The spawn index as text, for example "3", which recogido parses to free the slot.
            item.name = RuntimeServices.op_Addition(index, string.Empty);
            posibleindexspawn[index] = false;
        }
    }

    public virtual System.Collections.IEnumerator recogido(GameObject Info)
    {
        int index = UnityBuiltins.parseInt(Info.name);
        posibleindexspawn[index] = true;
        Instantiate(efecto, Info.transform.position, Quaternion.identity);
        efex.audio.Play();
        Destroy(Info);
        // Integer Range gives whole seconds from minDelay to maxDelay-1, which is 1 to 4 by
        // default.
        yield return new WaitForSeconds(UnityEngine.Random.Range(minDelay, maxDelay));
        SpawnItem();
    }

    public virtual void Main()
    {
    }
}
