/*
 * Loot box that is flung upward with spin at take-off and opens by itself after m_maxWaitTime
 * unless it is collected first. On opening it spawns either one gem or a money item.
 */
using System.Collections;
using UnityEngine;


public class DDLootBox : DDItem
{
    [SerializeField] private float m_appearSpeed;
    [SerializeField] private float m_torque;

    
    [SerializeField] private float m_maxWaitTime = 5.0f;

    public override DDThing TakeOff()
    {
        base.TakeOff();

        if (m_rigidbody != null)
        {
            // x is random between -0.5 and 0.5 with y at 1, and normalizing keeps the force at
            // m_appearSpeed whatever the tilt.
            m_rigidbody.AddForce(new Vector2(Random.Range(-0.5f, 0.5f), 1.0f).normalized * m_appearSpeed);
            m_rigidbody.AddTorque(Random.Range(-m_torque, m_torque));
        }

        StartCoroutine(CoWait());
        return this;
    }

    private IEnumerator CoWait()
    {
        yield return new WaitForSeconds(m_maxWaitTime);
        GotIt();
    }

    public override void GotIt()
    {
        // The base call disables the object, which stops CoWait, so a tapped box doesn't open a
        // second time.
        base.GotIt();
        int spawnValue = Random.Range(0, 100);
        // If there has been no touch for over 10 seconds, the auto-touch gem chance applies. A
        // chance of 5 gives a gem on rolls 0 to 4 and money on any other roll.
        int baseValue = (System.DateTime.Now - DDMainScene.Instance.LastTouchedTime).TotalSeconds > 10.0
            ? DDGameManager.Instance.GemSpawnPercentageInLootBoxAtAutoTouch
            : DDGameManager.Instance.GemSpawnPercentageInLootBoxRealTouch;

        if (spawnValue < baseValue)
            ((DDItem)DDItemPool.Instance.GetItem(ItemCodes.Gem).Place(m_transform.position)).Reset(1).TakeOff();
        else
            ((DDItem)DDItemPool.Instance.GetItem(ItemCodes.Money).Place(m_transform.position)).Reset(DDPlayerData.TotalEarningPerSecWithoutBooster * DDGameManager.Instance.ItemMoneyValueRate)
                .TakeOff();
    }
}
