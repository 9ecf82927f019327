/*
 * Runs a level's dogs: it keeps the scene's nodes, bulbs and connections, tracks which dog is
 * selected, and routes touched nodes into extending or cutting that dog. Each frame it checks
 * whether every dog is fed. Awake publishes the static instance and resets the static
 * levelComplete, which then stops that check from repeating for the scene.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using SolriVia;

public class GameManager : MonoBehaviour
{
    public static GameManager instance;
    public static bool levelComplete;

    [HideInInspector]
    public List<Node> nodes = new List<Node>();
    [HideInInspector]
    public List<Bulb> bulbs = new List<Bulb>();
    [HideInInspector]
    public List<Connection> connections = new List<Connection>();
    [HideInInspector]
    public Connection currentConnection;                //The dog being moved

    [HideInInspector]
    public bool showAd;
    public float highlightSize;                         //Outline thickness of the selected dog
    public List<Color> dogColours = new List<Color>();
    private int nextColour;
    public GameObject endLevelButton;                   //Inactive until every dog is fed

    void Awake()
    {
        instance = this;
        levelComplete = false;
        // An unset key gives 0, so ads show unless remove_ads was saved as 1.
        showAd = PlayerPrefs.GetInt("remove_ads") != 1;
    }

    public Color GetDogColour()
    {
        // Cycles through the list: with two colours the calls give indexes 0, 1, 0, 1; an empty
        // list throws on the modulo by zero.
        return dogColours[nextColour++ % dogColours.Count];
    }

    public void TryAddNode(Node node)
    {
        // Touching a node that already belongs to a dog selects that dog instead of extending;
        // otherwise only a one-step neighbour of the selected dog's head is added.
        if (node.currentlyConnectedTo != null)
            SetCurrentConnection(node.currentlyConnectedTo);
        else if (currentConnection != null)
            currentConnection.TryAddNode(node, true);
    }

    //Cuts the node's dog back so that node is its head
    public void TryRemoveNode(Node node)
    {
        Connection connection = node.currentlyConnectedTo;
        if (connection == null)
            return;

        SetCurrentConnection(connection);
        // The removed nodes' tube objects stay until CalculateTubeState destroys its old pieces.
        while (connection.head != node)
        {
            Node removed = connection.head;
            connection.nodes.RemoveAt(connection.nodes.Count - 1);
            removed.currentlyConnectedTo = null;
            removed.highlighted = false;
            removed.doggoPiece = null;
        }
    }

    void SetCurrentConnection(Connection connection)
    {
        if (currentConnection != null)
            foreach (Node n in currentConnection.nodes)
                n.highlighted = false;

        currentConnection = connection;
        foreach (Node n in connection.nodes)
            n.highlighted = true;
    }

    void Update()
    {
        // A level with no dogs never completes.
        if (levelComplete || connections.Count == 0)
            return;

        foreach (Connection c in connections)
        {
            if (!c.fed)
                return;
        }

        levelComplete = true;
        AnalyticsData.levelsCompleteInThisSitting++;
        int level = SceneManager.GetActiveScene().buildIndex;
        // Unlocks only when the build index is a defined eAchievements value.
        if (System.Enum.IsDefined(typeof(eAchievements), level))
            CheevoManager.UnlockAchievement((eAchievements)level);
        endLevelButton.SetActive(true);
    }
}
