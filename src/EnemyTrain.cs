/*
 * Periodically spawns a train of TrainSize cars that follow MovePath and die at its end. Each car
 * starts hidden, without collision or path dots, and paused at the path start. The lead car starts
 * at once. Each later car waits through a callback until the car ahead has moved far enough from
 * the train, then shows itself and starts.
 */
using UnityEngine;
public class EnemyTrain : MonoBehaviour
{
   public float Speed;
   
   public float TrainTrashHold; // спавн объекта каждые n секунд
  /// <summary>
  /// Seconds since the last train; a train spawns once this exceeds TrainTrashHold, and it then
  /// resets to 0.
  /// </summary>
  [HideInInspector] public float _trainMaxTimer;

   public int TrainSize;
   public MoveByPath SphereObject;

   public Transform From;
   public Transform To;
    
   public MovePathEditor MovePath;

   public bool IsPlaying;
   public bool DrawLine;
   public bool AutoStart;
    
   [Header("Mesh Settings")]   
   public Mesh FirstMesh;
   public Mesh OtherMesh;

   private void Start()
   {
      MovePath = GetComponent<MovePathEditor>();

      // Starting at the threshold lets the first FixedUpdate push past it, so the first train
      // spawns at once instead of after a full period.
      if (AutoStart)
      {
         _trainMaxTimer = TrainTrashHold;
      }
   }

   private void FixedUpdate()
   {
      if(!IsPlaying)
         return;
      
      _trainMaxTimer += Time.fixedDeltaTime;
      
      if (_trainMaxTimer > TrainTrashHold)
      {
         _trainMaxTimer = 0;
         
         MoveByPath lastEnemy = null;

         for (int i = 0; i < TrainSize; i++)
         {
            var sphere = Instantiate(SphereObject);
            var render = sphere.GetComponentsInChildren<MeshRenderer>();

            foreach (var r in render)
            {
               r.enabled = false;
            }

            if (sphere.GetComponent<MeshCollider>() != null)
            {
               sphere.GetComponent<MeshCollider>().enabled = false;
            }
            
            // Disabling DrawMovePath before activation keeps its Start from laying path dots for
            // the car.
            var draw = sphere.GetComponent<DrawMovePath>();
            if (draw != null)
            {
               draw.enabled = false;
            }
            
            sphere.gameObject.SetActive(true);
            sphere.transform.parent = transform;
            sphere.SetPath(MovePath);
            sphere.PauseMoving();
            sphere.SetDeathOnComplitePath();
            // Only the direction is used: the gap test below is a unit vector over 0.7, so it is
            // always about 1.43 units, whatever the length.
            var distance = MovePath.Positions[0].EndPoint - transform.position;
            sphere.transform.position = MovePath.GetStartPosition();

            sphere.Speed = Speed;
            
            if (lastEnemy != null)
            {
               // Car is released when the previous car is more than about 1.43 units from the
               // train's own position; then collision, movement and rendering come on and the
               // callback stops being needed.
               sphere.NeedCallback = true;
               var previousEnemy = lastEnemy;
               sphere.Callback += () =>
               {
                  if (Vector3.Distance(previousEnemy.transform.position, transform.position) >
                      (distance / distance.magnitude / 0.7f).magnitude)
                  {
                     if (sphere.GetComponent<MeshCollider>() != null)
                     {
                        sphere.GetComponent<MeshCollider>().enabled = true;
                     }
                     sphere.StartMoving();
                     sphere.NeedCallback = false;
                     foreach (var r in render)
                     {
                        r.enabled = true;
                     }
                  }
               };
            }

            // The lead car has no callback: it is shown and moving at once.
            if (i == 0)
            {
               if (sphere.GetComponent<MeshCollider>() != null)
               {
                  sphere.GetComponent<MeshCollider>().enabled = true;
               }
               sphere.StartMoving();
               foreach (var r in render)
               {
                  r.enabled = true;
               }
            }

            lastEnemy = sphere;
         }
      }
   }
}
