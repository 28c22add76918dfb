/*
 * In edit mode only, keeps an EnemyTrain's From marker, sphere and To marker aligned with its
 * MovePathEditor path on the same object. It does nothing when either component is missing. From
 * and the sphere sit at the path origin and To at the last endpoint. The two markers are kept 0.46
 * units lower and turned toward a point obtained from the first or last segment.
 */
using UnityEngine;
using System.Linq;

[ExecuteInEditMode]
public class TrainStartFix : MonoBehaviour
{
    void Update()
    {
        // ExecuteInEditMode also runs Update during play, so this return restricts it to editing.
        if (Application.isPlaying) return;

        var enemyTrain = gameObject.GetComponent<EnemyTrain>();
        var movePath = gameObject.GetComponent<MovePathEditor>();

        if (enemyTrain == null || movePath == null) return;

        var from = enemyTrain.From;
        var to = enemyTrain.To;
        var sphere = enemyTrain.SphereObject;

        from.transform.position = movePath.transform.position + Vector3.down * 0.46f;
        sphere.transform.position = movePath.transform.position;

        if(movePath.Positions.Count > 0)
        {
            // From looks toward a point given by GetNextPointWithLinear from the path origin on
            // the first segment, at marker height.
            from.transform.LookAt(movePath.Positions[0].GetNextPointWithLinear(movePath.transform.position, 0.1f) + Vector3.down * 0.46f);
        }

        if (movePath.Positions.Count > 0)
        {
            to.transform.position = movePath.Positions.Last().EndPoint + Vector3.down * 0.46f;
            // With a single segment there is no previous endpoint, so the path origin is used as
            // that segment's start.
            var lastSegmentStart = (movePath.Positions.Count - 2) >= 0 ? movePath.Positions[movePath.Positions.Count - 2].EndPoint : movePath.transform.position;
            to.transform.LookAt(movePath.Positions[movePath.Positions.Count - 1].GetNextPointWithLinear(lastSegmentStart, 0.8f) + Vector3.down * 0.46f);
        }

    }
}
