/*
 * Moves a character along a path made of a transform's children. Walk loads the waypoints and
 * enables the component. Each Update advances to the next point when close, turns toward it and
 * steps forward at CharacterPublics.Speed. At the last point it snaps to that point's pose, calls
 * ApplyState to start the next scripted action and disables itself.
 */
using UnityEngine;

public class CharacterWalker : MonoBehaviour {
    CharacterPublics EP;
    public Transform[] Points;
    public int CP;
    public bool ApplyPointsY;
    Vector3 Fasele;
    Vector3 Dir;
    Quaternion RotToGo;
    Quaternion mainRot;
    float T;
    void Start() {
    }
    /// <summary>
    /// Waypoints are the children of Ps in hierarchy order, so Ps needs at least one child.
    /// </summary>
    public void Walk(Transform Ps) {
        Points = new Transform[0];
        Transform[] newPoints = new Transform[Ps.childCount];
        int i = 0;
        foreach (Transform Child in Ps) {
            newPoints[i++] = Child;
        }
        Points = newPoints;

        CP = 0;

        RotToGo = Quaternion.LookRotation(Points[CP].position - transform.position);
        mainRot = transform.rotation;
        T = 0;
        enabled = true;
        MoveActions();
        EP.SetStt(CharStt.Walking);
    }
    void Awake() {
        EP = GetComponent<CharacterPublics>();

    }
    void Update() {
        MoveActions();
    }
    void MoveActions() {
        CheckPoint();
        Go(Points[CP]);
        if (CP > 0) {
            Fasele = Points[CP - 1].position - transform.position;
        } else {
            Fasele = Points[CP].position - transform.position;
        }
        Fasele.y = 0;
    }
    void CheckPoint() {
        Fasele = Points[CP].position - transform.position;
        Fasele.y = 0;
        // A point closer than 0.6 horizontally counts as reached, but the index never moves past
        // the last point.
        if (Fasele.magnitude < 0.6f && CP < Points.Length - 1) {
            CP++;
            mainRot = transform.rotation;
            T = 0;
            if (ApplyPointsY) {
                transform.up = Points[CP].transform.up;
            }
        }
    }
    void Go(Transform P) {
        // T climbs to 1 at Speed per second while the rotation blends toward the point, so Speed 2
        // turns in 0.5 s. A single snap then sets T to 5, so neither branch runs until CheckPoint
        // resets it.
        if (T <= 1) {
            T += Time.deltaTime * EP.Speed;
            RotToGo = Quaternion.LookRotation(Points[CP].transform.position - transform.position);
            transform.rotation = Quaternion.Lerp(mainRot, RotToGo, T);
        } else if (T < 2) {
            RotToGo = Quaternion.LookRotation(Points[CP].transform.position - transform.position);
            transform.rotation = RotToGo;
            T = 5;
        }

        Dir = (Points[CP].position - transform.forward).normalized;
        Dir.y = 0;


        // Movement continues until the last point is within 0.5; then the pose is copied from that
        // point.
        if (CP < Points.Length - 1 || (CP == Points.Length - 1 && (transform.position - Points[CP].position).magnitude > 0.5)) {
            transform.position += transform.forward * Time.deltaTime*EP.Speed;
        } else if (CP == Points.Length - 1) {
            transform.rotation = Points[CP].rotation;
            transform.position = Points[CP].position;
            EP.ApplyState();
            enabled = false;
        }
    }
}
