/*
 * Runs a batch file from the app settings and waits for it to end, then stages, commits and pushes
 * a folder with git. Each git step runs in its own cmd.exe in turn, and its output and error text
 * are printed.
 */
using System;
using System.Diagnostics;
using System.Configuration;
using System.Threading.Tasks;

class Program
{
    static void Main()
    {
        string batFilePath = ConfigurationManager.AppSettings["batFilePath"];
        string folderPath = ConfigurationManager.AppSettings["folderPath"];

        // Run the bat file
        Process batProcess = new Process();
        batProcess.StartInfo.FileName = batFilePath;
        batProcess.StartInfo.UseShellExecute = true;
        batProcess.Start();
        // The git steps start only after the batch file exits, so they see the files it changed.
        batProcess.WaitForExit();

        // Run git commands
        RunGitCommands(folderPath);
    }

    static void RunGitCommands(string folderPath)
    {
        // Each command runs whatever the previous one's result was.
        RunGitCommand("git add .", folderPath);
        RunGitCommand("git commit -m \"Update Minecraft server files\"", folderPath);
        RunGitCommand("git push", folderPath);
    }

    static void RunGitCommand(string command, string workingDirectory)
    {
        Process gitProcess = new Process();
        gitProcess.StartInfo.FileName = "cmd.exe";
        // With /C, cmd.exe runs the command string and then ends, so WaitForExit returns.
        gitProcess.StartInfo.Arguments = "/C " + command;
        gitProcess.StartInfo.WorkingDirectory = workingDirectory;
        gitProcess.StartInfo.UseShellExecute = false;
        gitProcess.StartInfo.RedirectStandardOutput = true;
        gitProcess.StartInfo.RedirectStandardError = true;

        gitProcess.Start();
        // Reading stderr asynchronously while stdout is read stops a full pipe on either stream
        // from blocking the child process and hanging this read.
        Task<string> errorTask = gitProcess.StandardError.ReadToEndAsync();
        string output = gitProcess.StandardOutput.ReadToEnd();
        string error = errorTask.Result;
        gitProcess.WaitForExit();

        Console.WriteLine("Output: " + output);
        Console.WriteLine("Error: " + error);
    }
}
