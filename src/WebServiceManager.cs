/*
 * A concrete component to attach in scenes, exposing _WebServiceManagerBase's web service calls
 * unchanged.
 */
using IxlaVel.Gaming.Engine;

public class WebServiceManager : _WebServiceManagerBase {
}
