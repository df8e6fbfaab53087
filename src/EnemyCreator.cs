using UnityEngine;

/// <summary>
/// 路点产生的怪物
/// </summary>
public class EnemyCreator : MonoBehaviour {

    Transform mCachedTransform;

    #region

    public MonsterType mGenerateType;
    private float mSpeed;

    #endregion

    // Use this for initialization
    void Awake()
    {
        // Cached here, so SetPositon called before Awake would hit a null transform.
        this.mCachedTransform = this.transform;
    }

    /// <summary>
    /// Sets the world position, not the local one.
    /// </summary>
    public void SetPositon(Vector3 pos)
    {
        mCachedTransform.position = pos;
    }

    public void SetSpeed(float speedX)
    {
        mSpeed = speedX;
    }

    // Update is called once per frame
    void Update()
    {
       
    }

    public void GenerateEnemy()
    {

    }
}
