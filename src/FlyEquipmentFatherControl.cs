/*
 * Finds, by name, which of the listed transforms should hold a flying-equipment model; the first
 * name match wins, and this object's own transform is returned when none matches.
 */
using System.Collections.Generic;
using UnityEngine;

public class FlyEquipmentFatherControl : MonoBehaviour
{

    public List<Transform> m_FlyEquipmentFathers = new List<Transform>();

    public Transform GetFlyEquipmentPosAndScale(string _fatherName)
    {
        for (int _count = m_FlyEquipmentFathers.Count, i = 0; i < _count; i++)
        {
            if (m_FlyEquipmentFathers[i].name.CompareTo(_fatherName) == 0)
            {
                return m_FlyEquipmentFathers[i];
            }
        }
        return transform;
    }
}
