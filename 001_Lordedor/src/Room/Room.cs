// SelectCategory names the room protocol's types as Room.EXIT_TYPE and Room.CategoryInfo under
// only "using Lordedor.Protocol;", which imports no namespaces. This alias makes "Room" mean the
// room protocol's namespace, so those are the protocol's own types.
global using Room = Lordedor.Protocol.Room;
