// Stand-in for the phone platform: starts the app, shows each screen as text and reads one
// command a line from standard input until its end.
var phone = new PhoneHost.Phone(Console.Out);
phone.Start();
string? line;
while ((line = Console.ReadLine()) != null)
    phone.Handle(line);
