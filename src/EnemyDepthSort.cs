using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Assigns z depths so later entries are drawn in front: fliers from -5 downward in 0.1 steps,
/// ground enemies from 0.7 downward.
/// </summary>
public class EnemyDepthSort
{
    static List<Transform> _flyEnemies = new List<Transform>();
    /// <summary>Добавляет трансформ в список с последующей сортировкой.</summary>
    public static void AddFly(Transform enemy) {
        AddFly(enemy, true);
    }
    /// <summary>Добавляет трансформ в список с последующей сортировкой.</summary>
    /// <param name="front">Если true, то добавляет экземпляр в конец списка.</param>
    public static void AddFly(Transform enemy, bool front) {
        if (front) {
            _flyEnemies.Add(enemy);
        } else {
            _flyEnemies.Insert(0, enemy);
        }
        // Every add rewrites z for the whole list; removing does not, so the gaps stay until the
        // next add.
        SortFly();
    }
    /// <summary>Удаляет трансформ из списка.</summary>
    public static void RemoveFly(Transform enemy) {
        _flyEnemies.Remove(enemy);
    }
    static void SortFly() {
        for(int i =0; i < _flyEnemies.Count; i++) {
            Transform enemy = _flyEnemies[i];
            Vector3 position = enemy.position;
            position.z = -5 - 0.1f * i;
            enemy.position = position;
        }
    }
    
    static List<BaseEnemy> _enemyItems = new List<BaseEnemy>();
    public static List<BaseEnemy> enemyItems {
        get {
            return _enemyItems;
        }
    }
    /// <summary>Добавляет врага в список с последующей сортировкой.</summary>
    public static void AddItem(BaseEnemy item) {
        AddItem(item, true);
    }
    /// <summary>Добавляет врага в список с последующей сортировкой.</summary>
    /// <param name="front">Если true, то добавляет экземпляр в конец списка.</param>
    public static void AddItem(BaseEnemy item, bool front) {
        if (front) {
            int i = 0;
            // Searches from the end so that an item with an equal Y goes after those already
            // present; the list stays sorted by GetY ascending.
            for (i = _enemyItems.Count - 1; i>=0; --i) {
                BaseEnemy enemy = _enemyItems[i];
                if (enemy.GetY() <= item.GetY()) break;
            }
            _enemyItems.Insert(i + 1, item);
        } else {
            int i = 0;
            // Searching from the start places an equal-Y item before those already present.
            for (i = 0; i < _enemyItems.Count; ++i) {
                BaseEnemy enemy = _enemyItems[i];
                if (enemy.GetY() >= item.GetY()) break;
            }
            _enemyItems.Insert(i, item);
        }
        SortItem();
    }
    /// <summary>Удаляет врага из списка.</summary>
    public static void RemoveItem(BaseEnemy item) {
        _enemyItems.Remove(item);
    }
    static void SortItem() {
        for (int i = 0; i < _enemyItems.Count; i++) {
            Transform enemy = _enemyItems[i].transform;
            Vector3 position = enemy.position;
            position.z = 0.7f - 0.1f * i;
            enemy.position = position;
        }
    }
    /// <summary>Удаляет врага и снова добавляет в список с последующей сортировкой.</summary>
    public static void Resort(BaseEnemy item, bool front) {
        RemoveItem(item);
        AddItem(item, front);
    }
}
