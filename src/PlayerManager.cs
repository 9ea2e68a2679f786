/*
 * Keeps a persistent PlayerManager that builds hidden copies of each pet prefab and places pet
 * skill objects around the player. Start publishes Instance and runs ResourcePool.init, which must
 * happen before any skill object is spawned. InitPetSkillObj groups four inactive copies per pet
 * under one holder object. ReleasePetSkill deactivates objects found in those groups and destroys
 * any others. SetWithPetSkill gets a skill object for the current pet from ResourcePool, offsets
 * and turns it by the player's facing and a PetDir, then activates it unless told to wait.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class PlayerManager : MonoBehaviour
{
    /// <summary>
    /// Assigned in Start, so it stays null until this component's Start has run.
    /// </summary>
    public static PlayerManager Instance;
    public GameObject[] rolePrefabs;
    public GameObject[] petPrefabs;
    [Serializable]
    public class FollowPet
    {
        public GameObject followPet;
        public int petId;
    }
    public FollowPet[] FollowPets;
    public GameObject[] PetSkillPrefabs;
    /// <summary>
    /// The outer index matches petPrefabs, and each inner list holds that pet's four inactive
    /// copies; ReleasePetSkill decides between hiding and destroying by checking membership here.
    /// </summary>
    public List<List<GameObject>> petSkillPrefabs = new List<List<GameObject>>();
    // Use this for initialization
    void Start()
    {
        DontDestroyOnLoad(gameObject);
        Instance = this;
        ResourcePool.Instance.init();
    }

    public void InitPetSkillObj()
    {
        // Clearing first keeps the outer index lined up with petPrefabs when this runs again.
        petSkillPrefabs.Clear();
        GameObject petSkillObjP = new GameObject();
        petSkillObjP.name = "PetSkillObj";
        for (int i = 0; i < petPrefabs.Length; i++)
        {
            GameObject petSkillParent = new GameObject(); ;
            petSkillParent.name = "PetSkillObj" + (i + 1);
            petSkillParent.transform.SetParent(petSkillObjP.transform);
            List<GameObject> petSkill = new List<GameObject>();
            for (int j = 0; j < 4; j++)
            {
                GameObject pet = (GameObject)GameObject.Instantiate(petPrefabs[i]);
                pet.SetActive(false);
                petSkill.Add(pet);
                // The suffix is read after Add, so the copies are numbered 1 to 4 rather than 0 to
                // 3.
                pet.name = pet.name + petSkill.Count;
                pet.transform.SetParent(petSkillParent.transform);
            }
            petSkillPrefabs.Add(petSkill);
        }
    }
    GameObject GetPetSkillObj(int petId)
    {
        // PetSkillPrefabs is indexed by petId directly, and the object spawns at the player's
        // position; ResourcePool hands it back active, so it is hidden here until SetWithPetSkill
        // has placed it.
        GameObject obj = ResourcePool.Instance.Spawn(PetSkillPrefabs[petId],Player.Instance.curTransform.position,Quaternion.identity).gameObject;
        obj.SetActive(false);
        return obj;
    }
    public void ReleasePetSkill(int petId,GameObject obj)
    {
        // Only the list for this petId is searched, so an object from another pet's list is
        // destroyed.
        if (petSkillPrefabs[petId].Contains(obj))
        {
            obj.SetActive(false);
        }
        else
        {
            DestroyObject(obj);
        }
    }
    public void SetWithPetSkill(int skillIndex, PetDir petDir,bool isPetQStart)
    {
        // The pet is taken from DataManager.curPetI, not from a parameter.
        GameObject obj = GetPetSkillObj(DataManager.Instance.curPetI);
        PetSkill petSkill = obj.gameObject.GetComponent<PetSkill>();
        Vector3 pos = Player.Instance.curTransform.position;
        // The x offset is the same on both sides, but the z offset is added when facing right and
        // subtracted when facing left. For example, a player at z 0 with skillPos.z 2 puts the
        // skill at z 2 or z -2.
        if (Player.Instance.isLookRight)
        {
            pos.x += petSkill.skillPos[skillIndex].x;
            pos.z += petSkill.skillPos[skillIndex].z;
            // FaceToPlayer and SameDirWithPlayer swap back and forward between the two facings.
            // FaceToScreen looks along +x either way and snaps z to the camera's z, which discards
            // the z offset.
            if (petDir == PetDir.FaceToPlayer)
            {
                petSkill.transform.rotation = Quaternion.LookRotation(Vector3.back);
            }
            else if (petDir == PetDir.SameDirWithPlayer)
            {
                petSkill.transform.rotation = Quaternion.LookRotation(Vector3.forward);
            }
            else if (petDir == PetDir.FaceToScreen)
            {
                petSkill.transform.rotation = Quaternion.LookRotation(Vector3.right);
                Vector3 cameraPos = CameraManager.Instance.MainCamera.transform.position;
                pos.z = cameraPos.z;
            }
        }
        else
        {
            pos.x += petSkill.skillPos[skillIndex].x;
            pos.z -= petSkill.skillPos[skillIndex].z;
            if (petDir == PetDir.FaceToPlayer)
            {
                petSkill.transform.rotation = Quaternion.LookRotation(Vector3.forward);
            }
            else if (petDir == PetDir.SameDirWithPlayer)
            {
                petSkill.transform.rotation = Quaternion.LookRotation(Vector3.back);
            }
            else if (petDir == PetDir.FaceToScreen)
            {
                petSkill.transform.rotation = Quaternion.LookRotation(Vector3.right);
                pos.z = CameraManager.Instance.MainCamera.transform.position.z;
            }
        }
        petSkill.transform.position = pos;
        // With isPetQStart set, the object is placed but left inactive and SetSkill is not called.
        if (!isPetQStart)
        {
            petSkill.gameObject.SetActive(true);
            petSkill.SetSkill(skillIndex);
        }
    }
}
