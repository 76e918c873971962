/*
 * Pool of reusable chunk objects, reached through a static reference that is set in Awake. A
 * request reactivates and returns the first inactive object; if none is inactive, it instantiates
 * a new one when growth is allowed. Clearing destroys every pooled object and empties the list.
 */
using System.Collections.Generic;
using UnityEngine;

namespace PersonalScripts
{
    public class NewObjectPoolerScript : MonoBehaviour
    {
        public static NewObjectPoolerScript current;

        public int pooledAmount = 5;
        public bool willGrow = true;

        public GameObject chunck;
        public List<GameObject> pooledChunck;


        void Awake()
        {
            // The last instance to wake becomes current.
            current = this;
        }

        private GameObject GetPooledObject(ref List<GameObject> pooledObject, ref GameObject GameObj)
        {
            for (int i = 0; i < pooledObject.Count; i++)
            {
                if (!pooledObject[i].activeInHierarchy)
                {
                    pooledObject[i].SetActive(true);
                    return pooledObject[i];
                }
            }
            if (willGrow)
            {
                GameObject obj = Instantiate(GameObj);
                pooledObject.Add(obj);
                return obj;
            }
            // With willGrow off and every pooled object active, callers get null.
            return null;
        }

        public GameObject GetPooledChunck()
        {
            return GetPooledObject(ref pooledChunck, ref chunck);
        }

        private void ClearPooledObject(ref List<GameObject> pooledObject)
        {
            for (int i = 0; i < pooledObject.Count; i++)
            {
                GameObject.Destroy(pooledObject[i]);
            }
            pooledObject.Clear();
        }

        public void ClearPooledChunck()
        {
            ClearPooledObject(ref pooledChunck);
        }
    }
}
