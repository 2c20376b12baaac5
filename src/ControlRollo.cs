/*
 * Keeps film-roll pickups spawned at random free points tagged Rollospawn, using the same slot
 * scheme as ControlItem. Each roll is named by its spawn index, and a taken slot is marked false.
 * On pickup, recogido frees that slot, calls masRollos on the main camera's FotoExp, spawns the
 * effect with the prefab's rotation, destroys the roll and respawns one after a random
 * whole-second delay. Awake reruns on each level load.
 */
using Boo.Lang.Runtime;
using System;
using System.Collections;
using UnityEngine;
using UnityScript.Lang;

[System.Serializable]
public class ControlRollo : MonoBehaviour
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
        listaspawn = GameObject.FindGameObjectsWithTag("Rollospawn");
        numerodespawns = listaspawn.Length;
        // At most one roll per point, so the count cannot exceed the number of points.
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

    public virtual void Update()
    {
        if (!efex)
        {
            efex = GameObject.Find("Item");
        }
    }

    public virtual void OnLevelWasLoaded(int level)
    {
        Awake();
    }

    public virtual void SpawnItem()
    {
        // Integer Range excludes the upper bound. Draws repeat until an index whose slot is still
        // free comes up.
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
            item.name = RuntimeServices.op_Addition(index, string.Empty);
            posibleindexspawn[index] = false;
        }
    }

    public virtual System.Collections.IEnumerator recogido(GameObject Info)
    {
        int index = UnityBuiltins.parseInt(Info.name);
        posibleindexspawn[index] = true;
        ((FotoExp)Camera.mainCamera.GetComponent(typeof(FotoExp))).masRollos();
        Instantiate(efecto, Info.transform.position, ItemPrefab.transform.rotation);
        efex.audio.Play();
        Destroy(Info);
        // With the defaults 1 and 5, the delay is 1 to 4 whole seconds of scaled time.
        yield return new WaitForSeconds(UnityEngine.Random.Range(minDelay, maxDelay));
        SpawnItem();
    }

    public virtual void Main()
    {
    }
}
