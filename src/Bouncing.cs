/*
 * Builds a closed edge collider along the main camera's screen borders when the object wakes, then
 * turns bodies back when they touch it. Solid contacts mirror the other body's velocity about the
 * contact normal. Trigger contacts raycast along the body's velocity and build a reflection normal
 * from the second hit point and the collider corner nearest the body.
 */
using System.Collections.Generic;
using UnityEngine;

public class Bouncing : MonoBehaviour
{
    EdgeCollider2D edgeCollider;
    void Awake()
    {
        edgeCollider = GetComponent<EdgeCollider2D>();
        CreateEdgeCollider();
    }
    /// <summary>
    /// Corners run bottom-left, bottom-right, top-right, top-left, then back to the first, so the
    /// fifth point closes the loop; the rectangle uses Camera.main and the screen size at Awake
    /// only.
    /// </summary>
    void CreateEdgeCollider()
    {
        List<Vector2> points = new List<Vector2>();
        points.Add(Camera.main.ScreenToWorldPoint(Vector2.zero));
        points.Add(Camera.main.ScreenToWorldPoint(new Vector2(Screen.width, 0)));
        points.Add(Camera.main.ScreenToWorldPoint(new Vector2(Screen.width, Screen.height)));
        points.Add(Camera.main.ScreenToWorldPoint(new Vector2(0, Screen.height)));
        points.Add(Camera.main.ScreenToWorldPoint(Vector2.zero));

        edgeCollider.SetPoints(points);
    }

    private void OnCollisionEnter2D(Collision2D collision)
    {
        // Mirrors the incoming velocity about the first contact's normal, e.g. (3,-2) hitting a
        // floor with normal (0,1) leaves as (3,2).
        collision.transform.GetComponent<Rigidbody2D>().velocity = Vector3.Reflect(collision.transform.GetComponent<Rigidbody2D>().velocity, -collision.contacts[0].normal);

    }


    private void OnTriggerEnter2D(Collider2D collider)
    {
        Rigidbody2D objectRb = collider.GetComponent<Rigidbody2D>();
        RaycastHit2D[] result = Physics2D.RaycastAll(collider.transform.position, objectRb.velocity);
        // The normal is the normalized perpendicular of the segment from the nearest corner to the
        // second raycast hit.
        Vector2 inNormal = Vector2.Perpendicular(result[1].point - GetClosestPoint(collider.transform.position)).normalized;


        objectRb.velocity = Vector3.Reflect(objectRb.velocity, inNormal);
    }

    /// <summary>
    /// Linear scan over the collider's points; on a tie the earlier point wins, since only a
    /// strictly smaller distance replaces it.
    /// </summary>
    private Vector2 GetClosestPoint(Vector2 position)
    {
        Vector2[] points = edgeCollider.points;

        float minDistance = Vector2.Distance(position, points[0]);
        Vector2 closestPoint = points[0];
        foreach (Vector2 point in points)
        {
            if (Vector2.Distance(position, point) < minDistance)
            {
                minDistance = Vector2.Distance(position, point);
                closestPoint = point;
            }
        }
        return closestPoint;
    }
}
